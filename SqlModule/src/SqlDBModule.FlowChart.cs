/*
 * Data access for process flow charts, spread over three tables: tblPFCMaster holds one row per
 * chart (name, department, product description, privilege, date, display ID), tblPFC holds the
 * chart's step rows keyed by PFCID, and tblPFCLinkage ties a chart to FMEA IDs, requirement IDs
 * and row numbers. Every method first opens the shared con if its state is Closed; a connection in
 * any other state is used as it is. Insert, update and delete methods only build a SqlCommand
 * bound to con and return it unexecuted, so the caller decides when to run it. Lookup methods run
 * ExecuteScalar at once, and the Read_ methods run ExecuteReader and store the reader in readDtls
 * before returning it. Strings and most inserted values are bound as parameters, while many
 * integer IDs are concatenated into the SQL text.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;
using System.Security.Cryptography;

namespace SqlModule
{
    public partial class SqlDBModule
    {
        #region Update Wise Methods

        /// <summary>
        /// Builds, but does not run, an insert of one step row into tblPFC for the chart pfcid. The
        /// column and parameter spelled Deliveralble must keep that spelling to match the table,
        /// whatever the C# argument is called.
        /// </summary>
        public SqlCommand InsertDataProcessFlowChart( int pfcid, string  processnum, string  srcvariation, int  symbolcode, string  deliverable, int  roworder, string processstepname)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("INSERT INTO tblPFC(PFCID, ProcessNum, SrcVariation, SymbolCode, Deliveralble, RowOrder,ProcessStepName) VALUES(@PFCID, @ProcessNum, @SrcVariation, @SymbolCode, @Deliveralble, @RowOrder,@ProcessStepName)", con);
            cmddtls.Parameters.Add("@PFCID", SqlDbType.Int).Value = pfcid;
            cmddtls.Parameters.Add("@ProcessNum", SqlDbType.NVarChar).Value = processnum;
            cmddtls.Parameters.Add("@SrcVariation", SqlDbType.NVarChar).Value = srcvariation;
            cmddtls.Parameters.Add("@SymbolCode", SqlDbType.Int).Value = symbolcode;
            cmddtls.Parameters.Add("@Deliveralble", SqlDbType.NVarChar).Value = deliverable;
            cmddtls.Parameters.Add("@RowOrder", SqlDbType.Int).Value = roworder;
            cmddtls.Parameters.Add("@ProcessStepName", SqlDbType.NVarChar).Value = processstepname;
            return cmddtls;

        }

        /// <summary>
        /// Looks up a chart's ID by exact name. If no row matches, ExecuteScalar returns null and
        /// Convert.ToInt32(null) gives 0, so 0 means not found; if several charts share the name,
        /// the ID from the first returned row wins.
        /// </summary>
        public int getPFID(string pfcname)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand getpfid = new SqlCommand("SELECT PFCID FROM tblPFCMaster WHERE PFCName = @PFCName", con);
            getpfid.Parameters.Add("@PFCName", SqlDbType.NVarChar).Value = pfcname;
            int PFCID = Convert.ToInt32(getpfid.ExecuteScalar());
            return PFCID;

        }
        /// <summary>
        /// With no matching row the null scalar becomes an empty string through Convert.ToString,
        /// and a NULL PFCName also comes back as an empty string.
        /// </summary>
        public string getPFCName(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand selectpfcname = new SqlCommand("SELECT PFCName FROM tblPFCMaster WHERE PFCID = " + pfcid, con);
            string PFCName = Convert.ToString(selectpfcname.ExecuteScalar());
            return PFCName;
        }
        /// <summary>
        /// MAX over an empty table still returns one row holding NULL, read as DBNull, which is
        /// mapped to -1; otherwise the query runs a second time to fetch the value. Example: IDs 3
        /// and 7 give 7, an empty table gives -1.
        /// </summary>
        public int getMaxPFCID()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand selectmaxid = new SqlCommand("SELECT MAX(PFCID) AS CurrPFCID FROM tblPFCMaster", con);
            int maxid = 0;
            if (selectmaxid.ExecuteScalar() == System.DBNull.Value)
                maxid = -1;
            else
                maxid = Convert.ToInt32(selectmaxid.ExecuteScalar());
            return maxid;
        }

        /// <summary>
        /// Counts the linkage rows of one chart; 0 means the chart is linked to no requirement or
        /// FMEA.
        /// </summary>
        public int getPFCLinkage(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("SELECT COUNT(PFCID) FROM tblPFCLinkage WHERE PFCID = " + pfcid, con);
            int getcount = Convert.ToInt32(cmddtls.ExecuteScalar());
            return getcount;

        }

        /// <summary>
        /// Unexecuted delete of the links that match both this chart and this requirement, across
        /// every FMEA ID.
        /// </summary>
        public SqlCommand deletePFCLinks(int pfcid, int reqid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPFCLinkage WHERE PFCID = " + pfcid + " AND ReqID = " + reqid ,  con);
            return deletedetail;
        }

        /// <summary>
        /// Removes every chart link belonging to one FMEA, whichever chart it points to.
        /// </summary>
        public SqlCommand delete_PFCLinks(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPFCLinkage WHERE FMEAID = " + fmeaid,  con);
            return deletedetail;
        }

        /// <summary>
        /// Despite the name, this deletes only linkage rows, every link of the chart for all FMEA
        /// IDs; step rows and the master row go through deleteDataPFC and deleteMasterPFC.
        /// </summary>
        public SqlCommand deletePFC(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPFCLinkage WHERE PFCID = " + pfcid ,  con);
            return deletedetail;
        }

        /// <summary>
        /// Narrower overload that removes the chart's links for one FMEA only; PFCID is in the SQL
        /// text while the FMEA ID is bound as a parameter.
        /// </summary>
        public SqlCommand deletePFC(int pfcid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPFCLinkage WHERE PFCID = " + pfcid + " AND FMEAID = @FMEAID",  con);
            deletedetail.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            return deletedetail;
        }

        /// <summary>
        /// Removes all step rows of the chart from tblPFC, leaving its master row and links in
        /// place.
        /// </summary>
        public SqlCommand deleteDataPFC( int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPFC WHERE PFCID = " + pfcid ,con);
            return deletedetail;
        }

        /// <summary>
        /// Removes only the master row; step and linkage rows of the same ID are left to the other
        /// delete methods.
        /// </summary>
        public SqlCommand deleteMasterPFC( int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPFCMaster WHERE PFCID = " + pfcid , con);
            return deletedetail;
        }

        /// <summary>
        /// Builds an unexecuted update of every editable master column for the given ID. pfcdate is
        /// parsed by Convert.ToDateTime with the current culture while the command is built, so an
        /// unparsable string throws FormatException here, before any SQL runs.
        /// </summary>
        public SqlCommand updateMasterPFC(int pfcid, string pfcname, string department, string productdesc, int priviledge, string pfcdate, string pfcdispid)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand updatemaster = new SqlCommand("UPDATE tblPFCMaster SET PFCName = @PFCName,Department = @Department, ProductDesc = @ProductDesc, Priviledge = @Priviledge, PFCDate = @PFCDate, PFCDispID = @PFCDispID WHERE PFCID = " + pfcid , con);
            updatemaster.Parameters.Add("@PFCName", SqlDbType.NVarChar).Value = pfcname;
            updatemaster.Parameters.Add("@Department", SqlDbType.NVarChar).Value = department;
            updatemaster.Parameters.Add("@ProductDesc", SqlDbType.NVarChar).Value = productdesc;
            updatemaster.Parameters.Add("Priviledge", SqlDbType.Int).Value = priviledge;
            updatemaster.Parameters.Add("@PFCDate", SqlDbType.DateTime).Value = Convert.ToDateTime(pfcdate);
            updatemaster.Parameters.Add("@PFCDispID", SqlDbType.NVarChar).Value = pfcdispid;

            return updatemaster;
        }

        /// <summary>
        /// The returned reader is also kept in readDtls. The caller should read and close it before
        /// con runs another command, because a SqlConnection allows one open reader at a time
        /// unless multiple active result sets are enabled.
        /// </summary>
        public SqlDataReader Read_PFCMaster(string pfcname)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand readmaster = new SqlCommand("Select * from tblPFCMaster where PFCName = @PFCName", con);
            readmaster.Parameters.Add("@PFCName", SqlDbType.NVarChar).Value = pfcname;
            readDtls = readmaster.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Every column of every chart's master row.
        /// </summary>
        public SqlDataReader Read_AllPFCMaster()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand readallmaster = new SqlCommand("Select * from tblPFCMaster", con);
            readDtls = readallmaster.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Step rows of one chart. There is no ORDER BY, so the row order is not guaranteed;
        /// callers that need steps in sequence sort by RowOrder.
        /// </summary>
        public SqlDataReader Read_PFCData(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand readdata = new SqlCommand("Select * from tblPFC where PFCID = " + pfcid, con);
            readDtls = readdata.ExecuteReader();
            return readDtls;

        }

   

        /// <summary>
        /// Runs the same query as Read_AllPFCMaster, returning all columns and not only the name.
        /// </summary>
        public SqlDataReader Read_AllPFCName()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand readallmaster = new SqlCommand("Select * from tblPFCMaster" , con);
            readDtls = readallmaster.ExecuteReader();
            return readDtls;
        }

  
        /// <summary>
        /// Builds an insert of a full link row tying a chart row number to a requirement within one
        /// FMEA.
        /// </summary>
        public SqlCommand InsertPFCLinkage(int pfcid, int rownum, int reqid, int fmeaid)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("INSERT INTO tblPFCLinkage(PFCID, RowNumber, ReqID,FMEAID) VALUES(@PFCID, @RowNumber, @ReqID,@FMEAID)", con);
            cmddtls.Parameters.Add("@PFCID", SqlDbType.Int).Value = pfcid;
            cmddtls.Parameters.Add("@RowNumber", SqlDbType.Int).Value = rownum;
            cmddtls.Parameters.Add("@ReqID", SqlDbType.Int).Value = reqid;
            cmddtls.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            return cmddtls;

        }


        /// <summary>
        /// Links a chart to an FMEA only; RowNumber and ReqID are left out, so they take the
        /// table's default or NULL.
        /// </summary>
        public SqlCommand Insert_PFCLinkage(int pfcid, int fmeaid)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("INSERT INTO tblPFCLinkage(PFCID,FMEAID) VALUES(@PFCID,@FMEAID)", con);
            cmddtls.Parameters.Add("@PFCID", SqlDbType.Int).Value = pfcid;
            cmddtls.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            return cmddtls;

        }

        /// <summary>
        /// All link rows of one chart, across every FMEA.
        /// </summary>
        public SqlDataReader Read_PFCLinkage(int pfcid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand readdata = new SqlCommand("Select * from tblPFCLinkage where PFCID = " + pfcid, con);
            readDtls = readdata.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// All link rows of one FMEA, across every chart.
        /// </summary>
        public SqlDataReader Read_AllPFCLinkage(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand readdata = new SqlCommand("Select * from tblPFCLinkage where FMEAID = " + fmeaid, con);
            readDtls = readdata.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Number of links a requirement has within one FMEA; any value above 0 means it is already
        /// linked.
        /// </summary>
        public int getReqStatus( int reqid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("SELECT COUNT(ReqID) FROM tblPFCLinkage WHERE ReqID = " + reqid + " AND FMEAID = " + fmeaid ,con);
            int getcount = Convert.ToInt32(cmddtls.ExecuteScalar());
            return getcount;
        }

        /// <summary>
        /// Returns the PFCID of the first matching link, or 0 when none exists, because the null
        /// scalar converts to 0.
        /// </summary>
        public int getPFCIDLinkage(int reqid, int fmeaid)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("SELECT PFCID FROM tblPFCLinkage WHERE ReqID = " + reqid + " AND FMEAID = " + fmeaid, con);
            int pfcid = Convert.ToInt32(cmddtls.ExecuteScalar());
            return pfcid;
        }

        /// <summary>
        /// Deletes by row number and requirement only, so matching links of any chart or FMEA are
        /// removed.
        /// </summary>
        public SqlCommand deletePFCLinkage(int rownum, int reqid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPFCLinkage WHERE RowNumber = " + rownum + " AND ReqID = " + reqid,  con);
            return deletedetail;

        }

        /// <summary>
        /// The value reaches LIKE unchanged, so the caller supplies the wildcards: "Pump%" matches
        /// every name starting with Pump, while plain "Pump" matches only that exact name.
        /// </summary>
        public SqlDataReader Search_PFCName(string searchfor)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand searchname = new SqlCommand("Select PFCName from tblPFCMaster where PFCName LIKE @PFCName", con);
            searchname.Parameters.Add("@PFCName", SqlDbType.NVarChar).Value = searchfor;
            readDtls = searchname.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// Counts the charts whose UserID matches; 0 means the user owns none.
        /// </summary>
        public int getPFCUser(int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("SELECT COUNT(PFCID) FROM tblPFCMaster WHERE UserID = " + userid, con);
            int getcount = Convert.ToInt32(cmddtls.ExecuteScalar());
            return getcount;

        }


        #endregion

    }
}

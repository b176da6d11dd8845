/*
 * Data access for parameter diagrams, spread over three tables: tblPDiagramMaster holds one row
 * per diagram with name, optional image bytes, creator, privilege and owner; tblPDiagram holds
 * factor rows keyed by PID; and tblPDLinkage ties a diagram to FMEA IDs, FMID values and
 * PDRecordID values. Each method opens the shared con when its state is Closed. Builders return
 * unexecuted SqlCommands, lookups call ExecuteScalar directly, and the Read_ methods keep their
 * reader in readDtls. InsertMasterDataPD and InsertMasterDataPD_Update instead run their insert at
 * once inside a local transaction and report failures only through message boxes without
 * rethrowing. Wherever an image is written, a null byte array is stored as a database NULL.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel;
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
        /// Builds an unexecuted master insert without PID. A non-null image is bound as VarBinary
        /// sized to the array, so a 2048-byte image gets Size 2048; a null array binds DBNull, so
        /// the column is stored as NULL.
        /// </summary>
        public SqlCommand InsertMasterDataPDiagram(string pdiagramname, byte[] pdiagramimage, int creator, int priviledge, int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmddtls = new SqlCommand("INSERT INTO tblPDiagramMaster(PDiagramName, PDiagramImage, Creator, Priviledge,UserID) VALUES(@PDiagramName, @PDiagramImage, @Creator, @Priviledge,@UserID)", con);
            cmddtls.Parameters.Add("@PDiagramName", SqlDbType.NVarChar).Value = pdiagramname;
            if (pdiagramimage != null)
                cmddtls.Parameters.Add("@PDiagramImage", SqlDbType.VarBinary, pdiagramimage.Length).Value = pdiagramimage;
            else
                cmddtls.Parameters.Add("@PDiagramImage", SqlDbType.VarBinary).Value = System.DBNull.Value;
            cmddtls.Parameters.Add("@Creator", SqlDbType.Int).Value = creator;
            cmddtls.Parameters.Add("@Priviledge", SqlDbType.Int).Value = priviledge;
            cmddtls.Parameters.Add("@UserID", SqlDbType.Int).Value = userid;

            return cmddtls;

        }

        /// <summary>
        /// Runs the same insert as InsertMasterDataPDiagram immediately, inside a transaction on
        /// con. The method returns normally whether or not the insert succeeded, and it returns no
        /// ID; the new PID can be read afterwards with getPID by name.
        /// </summary>
        public void InsertMasterDataPD(string pdiagramname, byte[] pdiagramimage, int creator, int priviledge, int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlTransaction trans;
            // Start a local transaction
            trans = con.BeginTransaction();
            // Must assign both transaction object and connection 
            // to Command object for a pending local transaction
            try
            {
                SqlCommand cmddtls = new SqlCommand("INSERT INTO tblPDiagramMaster(PDiagramName, PDiagramImage, Creator, Priviledge,UserID) VALUES(@PDiagramName, @PDiagramImage, @Creator, @Priviledge,@UserID)", con);
                cmddtls.Transaction = trans;
                cmddtls.Parameters.Add("@PDiagramName", SqlDbType.NVarChar).Value = pdiagramname;
                if (pdiagramimage != null)
                    cmddtls.Parameters.Add("@PDiagramImage", SqlDbType.VarBinary, pdiagramimage.Length).Value = pdiagramimage;
                else
                    cmddtls.Parameters.Add("@PDiagramImage", SqlDbType.VarBinary).Value = System.DBNull.Value;
                cmddtls.Parameters.Add("@Creator", SqlDbType.Int).Value = creator;
                cmddtls.Parameters.Add("@Priviledge", SqlDbType.Int).Value = priviledge;
                cmddtls.Parameters.Add("@UserID", SqlDbType.Int).Value = userid;
                // Commit runs only after ExecuteNonQuery succeeds; any exception skips it and goes
                // straight to the rollback path.
                cmddtls.ExecuteNonQuery();
                trans.Commit();
            }

            catch (Exception e)
            {
                // The error is shown to the user and then swallowed, so callers cannot tell a
                // failed insert from a successful one.
                MessageBox.Show("Exception : " + e.Message);
                try
                {
                    // Undoes whatever the failed insert may have written, leaving the connection
                    // with no pending transaction.
                    trans.Rollback();
                }
                catch (Exception ex2)
                {
                    // This catch block will handle any errors that may have occurred 
                    // on the server that would cause the rollback to fail, such as 
                    // a closed connection.
                    MessageBox.Show("Rollback Exception Type: " + ex2.GetType());
                    MessageBox.Show("Message:" + ex2.Message);
                }
            }
        }



        /// <summary>
        /// Same transaction and error handling as InsertMasterDataPD, but PID is written from the
        /// caller's value instead of being left out of the insert, so the row carries the given ID.
        /// </summary>
        public void InsertMasterDataPD_Update(int pid, string pdiagramname, byte[] pdiagramimage, int creator, int priviledge, int userid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlTransaction trans;
            // Start a local transaction
            trans = con.BeginTransaction();
            // Must assign both transaction object and connection 
            // to Command object for a pending local transaction
            try
            {
                SqlCommand cmddtls = new SqlCommand("INSERT INTO tblPDiagramMaster(PID,PDiagramName, PDiagramImage, Creator, Priviledge,UserID) VALUES(@PID,@PDiagramName, @PDiagramImage, @Creator, @Priviledge,@UserID)", con);
                cmddtls.Transaction = trans;
                cmddtls.Parameters.Add("@PID", SqlDbType.Int).Value = pid;
                cmddtls.Parameters.Add("@PDiagramName", SqlDbType.NVarChar).Value = pdiagramname;
                if (pdiagramimage != null)
                    cmddtls.Parameters.Add("@PDiagramImage", SqlDbType.VarBinary, pdiagramimage.Length).Value = pdiagramimage;
                else
                    cmddtls.Parameters.Add("@PDiagramImage", SqlDbType.VarBinary).Value = System.DBNull.Value;
                cmddtls.Parameters.Add("@Creator", SqlDbType.Int).Value = creator;
                cmddtls.Parameters.Add("@Priviledge", SqlDbType.Int).Value = priviledge;
                cmddtls.Parameters.Add("@UserID", SqlDbType.Int).Value = userid;
                cmddtls.ExecuteNonQuery();
                trans.Commit();
            }

            catch (Exception e)
            {
                MessageBox.Show("Exception : " + e.Message);
                try
                {
                    trans.Rollback();
                }
                catch (Exception ex2)
                {
                    // This catch block will handle any errors that may have occurred 
                    // on the server that would cause the rollback to fail, such as 
                    // a closed connection.
                    MessageBox.Show("Rollback Exception Type: " + ex2.GetType());
                    MessageBox.Show("Message:" + ex2.Message);
                }
            }
        }

        /// <summary>
        /// Builds an insert of one factor row for diagram pid; FactorType is the value
        /// Read_Pdiagram filters on, and DisplayOrder is stored as given.
        /// </summary>
        public SqlCommand InsertDataPDiagram(int pid, string factortype, string category, string description, int displayorder)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("INSERT INTO tblPDiagram(PID,FactorType, Category,Description,DisplayOrder) VALUES(@PID, @FactorType, @Category,@Description,@DisplayOrder)", con);
            cmddtls.Parameters.Add("@PID", SqlDbType.Int).Value = pid;
            cmddtls.Parameters.Add("@FactorType", SqlDbType.NVarChar).Value = factortype;
            cmddtls.Parameters.Add("@Category", SqlDbType.NVarChar).Value = category;
            cmddtls.Parameters.Add("@Description", SqlDbType.NVarChar).Value = description;
            cmddtls.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = displayorder;

            return cmddtls;

        }

        /// <summary>
        /// Looks up the ID by exact name; returns 0 when no row matches, and the first row's PID
        /// when several share the name.
        /// </summary>
        public int getPID(string pdiagramname)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand getpid = new SqlCommand("SELECT PID FROM tblPDiagramMaster WHERE PDiagramName = @PDiagramName", con);
            getpid.Parameters.Add("@PDiagramName", SqlDbType.NVarChar).Value = pdiagramname;
            int PID = Convert.ToInt32(getpid.ExecuteScalar());
            return PID;
        }

        /// <summary>
        /// Returns the owner's UserID, or 0 when the PID does not exist. A NULL UserID would reach
        /// Convert.ToInt32 as DBNull and throw InvalidCastException.
        /// </summary>
        public int getPuserid(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand puserid = new SqlCommand("SELECT UserID FROM tblPDiagramMaster WHERE PID = " + pid, con);
            int puser = Convert.ToInt32(puserid.ExecuteScalar());
            return puser;
        }
        /// <summary>
        /// Returns an empty string when the PID does not exist or its name is NULL.
        /// </summary>
        public string getPdiagName(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand selectpdiagname = new SqlCommand("SELECT PDiagramName FROM tblPDiagramMaster WHERE PID = " + pid, con);
            string PDiagramName = Convert.ToString(selectpdiagname.ExecuteScalar());
            return PDiagramName;
        }

        /// <summary>
        /// Unlike getMaxPFCID, an empty table leaves maxid at 0 instead of -1. Example: PIDs 4 and
        /// 9 give 9, and no rows gives 0.
        /// </summary>
        public int getMaxPID()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand selectmaxid = new SqlCommand("SELECT MAX(PID) AS CurrPID FROM tblPDiagramMaster", con);
            int maxid = 0;
            if (selectmaxid.ExecuteScalar() != System.DBNull.Value)
                maxid = Convert.ToInt32(selectmaxid.ExecuteScalar());
            return maxid;
        }

        /// <summary>
        /// Counts the diagram's links; 0 means it is not linked to any FMEA.
        /// </summary>
        public int getPdiagLinkage(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("SELECT COUNT(PID) FROM tblPDLinkage WHERE PID = " + pid, con);
            int getcount = Convert.ToInt32(cmddtls.ExecuteScalar());
            return getcount;

        }

        /// <summary>
        /// Deletes the links matching both the diagram and the FMID, across every FMEA.
        /// </summary>
        public SqlCommand deletePdiagLinkage(int pid, int fmid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPDLinkage WHERE PID = " + pid + " AND FMID = " + fmid, con);
            return deletedetail;
        }
        /// <summary>
        /// Removes every diagram link of one FMEA, whichever diagram it points to.
        /// </summary>
        public SqlCommand delete_PdiagLinkage(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPDLinkage WHERE  FMEAID = " + fmeaid, con);
            return deletedetail;
        }

        /// <summary>
        /// Despite the name, this removes only linkage rows of the diagram; factor rows and the
        /// master row go through deleteDataPDiagram and deleteMasterPDiagram.
        /// </summary>
        public SqlCommand deletePdiag(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPDLinkage WHERE PID = " + pid, con);
            return deletedetail;
        }

        /// <summary>
        /// Overload limited to one FMEA, with the FMEA ID bound as a parameter and PID
        /// concatenated.
        /// </summary>
        public SqlCommand deletePdiag(int pid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPDLinkage WHERE PID = " + pid + " AND FMEAID = @FMEAID", con);
            deletedetail.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            return deletedetail;
        }

        /// <summary>
        /// Builds the same statement as deleteMasterPDiagram.
        /// </summary>
        public SqlCommand deletePdiagMaster(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPDiagramMaster WHERE PID = " + pid, con);
            return deletedetail;
        }
        /// <summary>
        /// Rewrites the name, image and privilege while leaving Creator and UserID untouched.
        /// Passing a null image sets the column to NULL and clears any stored picture, so a caller
        /// that wants to keep it must pass the current bytes.
        /// </summary>
        public SqlCommand updateMasterPDiagram(int pid, string pdiagramname, byte[] pdiagramimage, int priviledge)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand updatemaster = new SqlCommand("UPDATE tblPDiagramMaster SET PDiagramName = @PDiagramName, PDiagramImage = @PDiagramImage, Priviledge = @Priviledge WHERE PID = " + pid, con);

            updatemaster.Parameters.Add("@PDiagramName", SqlDbType.NVarChar).Value = pdiagramname;
            if (pdiagramimage != null)
                updatemaster.Parameters.Add("@PDiagramImage", SqlDbType.VarBinary, pdiagramimage.Length).Value = pdiagramimage;
            else
                updatemaster.Parameters.Add("@PDiagramImage", SqlDbType.VarBinary).Value = System.DBNull.Value;
            updatemaster.Parameters.Add("@Priviledge", SqlDbType.Int).Value = priviledge;

            return updatemaster;
        }



        /// <summary>
        /// Removes all factor rows of the diagram from tblPDiagram, leaving the master row and
        /// links.
        /// </summary>
        public SqlCommand deleteDataPDiagram(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPDiagram WHERE PID = " + pid, con);
            return deletedetail;
        }

        /// <summary>
        /// Removes the master row only.
        /// </summary>
        public SqlCommand deleteMasterPDiagram(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand deletedetail = new SqlCommand("DELETE FROM tblPDiagramMaster WHERE PID = " + pid, con);
            return deletedetail;
        }


        /// <summary>
        /// The reader is kept in readDtls and should be closed before con runs another command,
        /// since a SqlConnection allows one open reader at a time unless multiple active result
        /// sets are enabled.
        /// </summary>
        public SqlDataReader Read_PdiagramMaster(string pdname)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand readmaster = new SqlCommand("Select * from tblPDiagramMaster where PDiagramName = @PDiagramName", con);
            readmaster.Parameters.Add("@PDiagramName", SqlDbType.NVarChar).Value = pdname;
            readDtls = readmaster.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns every column, including the image bytes, for all diagrams.
        /// </summary>
        public SqlDataReader Read_AllPdiagramMaster()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand readallmaster = new SqlCommand("Select * from tblPDiagramMaster", con);
            readDtls = readallmaster.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// All factor rows of one diagram, with no ORDER BY; DisplayOrder is there for sorting.
        /// </summary>
        public SqlDataReader ReadActualData_Pdiagram(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand readdata = new SqlCommand("Select * from tblPDiagram where PID = " + pid, con);

            readDtls = readdata.ExecuteReader();
            return readDtls;

        }

        /// <summary>
        /// Returns the command instead of running it. ExecuteScalar on it yields a byte array,
        /// DBNull when the image is NULL, or null when no diagram has that name.
        /// </summary>
        public SqlCommand ReadImagePDiagramMaster(string pdname)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand getimage = new SqlCommand("SELECT PDiagramImage FROM tblPDiagramMaster WHERE PDiagramName = @PDiagramName", con);
            getimage.Parameters.Add("@PDiagramName", SqlDbType.NVarChar).Value = pdname;
            return getimage;
        }

        /// <summary>
        /// Factor rows of a single type within one diagram; the type is bound as a parameter and
        /// PID is concatenated.
        /// </summary>
        public SqlDataReader Read_Pdiagram(string factortype, int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand readdata = new SqlCommand("SELECT * FROM tblPDiagram WHERE FactorType = @FactorType AND PID = " + pid, con);

            readdata.Parameters.Add("@FactorType", SqlDbType.NVarChar).Value = factortype;
            readDtls = readdata.ExecuteReader();

            return readDtls;

        }


        /// <summary>
        /// Returns only the name column, unlike the all-column master reads.
        /// </summary>
        public SqlDataReader Read_AllPdiagramName()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand readallmaster = new SqlCommand("Select PDiagramName from tblPDiagramMaster", con);
            readDtls = readallmaster.ExecuteReader();
            return readDtls;
        }


        /// <summary>
        /// Builds an insert of a full link row tying a diagram record to a failure mode within one
        /// FMEA.
        /// </summary>
        public SqlCommand InsertPDLinkage(int pid, int pdrecordid, int fmid, int fmeaid)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("INSERT INTO tblPDLinkage(PID, PDRecordID, FMID,FMEAID) VALUES(@PID, @PDRecordID, @FMID,@FMEAID)", con);
            cmddtls.Parameters.Add("@PID", SqlDbType.Int).Value = pid;
            cmddtls.Parameters.Add("@PDRecordID", SqlDbType.Int).Value = pdrecordid;
            cmddtls.Parameters.Add("@FMID", SqlDbType.Int).Value = fmid;
            cmddtls.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            return cmddtls;

        }
        /// <summary>
        /// Links a diagram to an FMEA only; PDRecordID and FMID are left out and take the table's
        /// default or NULL.
        /// </summary>
        public SqlCommand Insert_PDLinkage(int pid, int fmeaid)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("INSERT INTO tblPDLinkage(PID,FMEAID) VALUES(@PID,@FMEAID)", con);
            cmddtls.Parameters.Add("@PID", SqlDbType.Int).Value = pid;
            cmddtls.Parameters.Add("@FMEAID", SqlDbType.Int).Value = fmeaid;
            return cmddtls;

        }
        /// <summary>
        /// All link rows of one diagram, across every FMEA.
        /// </summary>
        public SqlDataReader Read_PDLinkage(int pid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand readdata = new SqlCommand("Select * from tblPDLinkage where PID = " + pid, con);
            readDtls = readdata.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// All diagram link rows of one FMEA.
        /// </summary>
        public SqlDataReader Read_AllPdiagLinkage(int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand readdata = new SqlCommand("Select * from tblPDLinkage where FMEAID = " + fmeaid, con);
            readDtls = readdata.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Number of links an FMID has within one FMEA; any value above 0 means it is already
        /// linked.
        /// </summary>
        public int getFMStatus(int fmid, int fmeaid)
        {
            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("SELECT COUNT(FMID) FROM tblPDLinkage WHERE FMID = " + fmid + " AND FMEAID = " + fmeaid, con);
            int getcount = Convert.ToInt32(cmddtls.ExecuteScalar());
            return getcount;
        }

        /// <summary>
        /// Despite the name, this returns the PID of the first matching link, or 0 when none
        /// exists.
        /// </summary>
        public int getFMIDLinkage(int fmid, int fmeaid)
        {

            if (con.State == ConnectionState.Closed) con.Open();

            SqlCommand cmddtls = new SqlCommand("SELECT PID FROM tblPDLinkage WHERE FMID = " + fmid + " AND FMEAID = " + fmeaid, con);
            int pid = Convert.ToInt32(cmddtls.ExecuteScalar());
            return pid;
        }
        #endregion


    }

}

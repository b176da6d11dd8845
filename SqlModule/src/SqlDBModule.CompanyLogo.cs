/*
 * Manages a company logo table of type, name and binary value columns: callers can test whether it
 * exists, create it, and delete rows by type. All three methods share one connection, open it only
 * when it is closed and leave it open.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using ADOX;
using System.Windows.Forms;
using System.Security.Cryptography;
using Ini;

namespace SqlModule
{/// <summary>
/// SQL Module for FMEA System.
/// </summary>
    public partial class SqlDBModule
    {
        /// <summary>
        /// Shared by every method below; none of them closes or disposes it.
        /// </summary>
        SqlConnection con = new SqlConnection(connstring);

        public int create_tblCompanyLogo()
        {
            int count = 0;
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand cmd = new SqlCommand("create table tblCompanylogo(fldType nvarchar(100),fldName nvarchar(100),fldvalue varbinary(max))", con);
            // For CREATE TABLE, ExecuteNonQuery returns -1 rather than a row count; SQL Server
            // raises an error if the table already exists, so chk_tblCompanyLogo_Isexists can be
            // called first.
            count = cmd.ExecuteNonQuery();
            return count;
        }

        public int chk_tblCompanyLogo_Isexists()
        {

            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            string sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES 
                       WHERE TABLE_NAME='tblCompanylogo') SELECT 1 ELSE SELECT 0";
            SqlCommand cmd = new SqlCommand(sql, con);
            // The batch yields a single 1 or 0, so the result is 1 when the table exists and 0
            // otherwise.
            int count = Convert.ToInt32(cmd.ExecuteScalar());
            return count;
        }

        public int delete_companylogo(string fldtype)
        {
            int count = 0;
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            SqlCommand cmd = new SqlCommand("delete from tblCompanylogo where fldType=@fldtype", con);
            cmd.Parameters.Add("@fldtype", System.Data.SqlDbType.NVarChar).Value = fldtype;
            // Returns the number of rows removed, 0 when no row has that type.
            count = cmd.ExecuteNonQuery();
            return count;


        }

    }
}

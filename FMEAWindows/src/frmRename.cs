/*
 * Checks whether a name typed into a small rename dialog matches the base name of a file already
 * listed in the database, and publishes the name through a static field only when it does not. The
 * constructor picks the Access connection for local or cloud login, while the SQL module is
 * created with every instance. On OK, static flags owned by other forms choose which file list to
 * scan, and the Database setting chooses the Access or SQL reader. The result of the scan decides
 * whether replacedname is assigned.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace FMEAWindows
{
    public partial class frmRename : Form
    {
        /// <summary>
        /// Used only in the branches where the Database setting is "AccessDB"; the constructor
        /// builds it in its local or cloud form.
        /// </summary>
        private AccessModule.AccessDB con;
        /// <summary>
        /// Used only in the branches where the Database setting is "SqlDB".
        /// </summary>
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        /// <summary>
        /// Static, so the value set here outlives the dialog and is read from outside it. It starts
        /// as an empty string and is written only when no clash is found.
        /// </summary>
        public static string replacedname = "";

        /// <summary>
        /// Set from the constructor argument and used to choose which AccessDB constructor runs.
        /// </summary>
        public Boolean IscloudLogin;

        public frmRename(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (IscloudLogin == false)
            {
                con = new AccessModule.AccessDB();
            }
            else if (IscloudLogin == true)
            {
                con = new AccessModule.AccessDB(IscloudLogin);
            }
        }

        private void rbtnOk_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Because btn_OK has DialogResult.OK, the dialog closes with OK whether or not a clash is
        /// found. A clash shows only through replacedname staying unchanged.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            bool filenameexists = false;
            string rename = txtRenameFilename.Text;
            string Dtlsfilename = "";
            // The flags are tested in order: guideline, template, FMEA attachment, failure-mode
            // attachment, and only the first one that is true is scanned. If none is true, or the
            // Database setting is neither value, nothing is read and the typed name is accepted.
            if (frmAdminSettings.Guidelineflag == true)
            {
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Every row is read, even after a match, before the reader and then its
                    // connection are closed.
                    OleDbDataReader dr = con.readGuidelineDocsDtls();
                    while (dr.Read())
                    {
                        FileInfo fi = new FileInfo(dr["FileName"].ToString());
                        // The base name is cut at the first dot, so "Report.v2.pdf" compares as
                        // "Report"; a stored name with no dot compares whole. The == comparison is
                        // case-sensitive, so "report" does not clash with "Report".
                        int index = fi.Name.IndexOf('.');
                        Dtlsfilename = index < 0 ? fi.Name : fi.Name.Remove(index);
                        // Only base names are compared, so typing "Report" clashes with a stored
                        // "Report.docx". An empty entry matches a stored name that begins with a
                        // dot, such as ".pdf", whose base is empty.
                        if (Dtlsfilename == rename)
                            filenameexists = true;
                    }
                    // The reader is closed before the connection it reads from.
                    dr.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr = sqlcon.readGuidelineDocsDtls();
                    while (dr.Read())
                    {
                        FileInfo fi = new FileInfo(dr["FileName"].ToString());
                        int index = fi.Name.IndexOf('.');
                        Dtlsfilename = index < 0 ? fi.Name : fi.Name.Remove(index);
                        if (Dtlsfilename == rename)
                            filenameexists = true;

                    }
                    dr.Close();
                    sqlcon.CloseConnection();
                }
            }
            else if (frmAdminSettings.Templateflag == true)
            {
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dr = con.readTemplateDtls();
                    while (dr.Read())
                    {
                        FileInfo fi = new FileInfo(dr["FileName"].ToString());
                        int index = fi.Name.IndexOf('.');
                        Dtlsfilename = index < 0 ? fi.Name : fi.Name.Remove(index);
                        if (Dtlsfilename == rename)
                            filenameexists = true;
                    }
                    dr.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr = sqlcon.readTemplateDtls();
                    while (dr.Read())
                    {
                        FileInfo fi = new FileInfo(dr["FileName"].ToString());
                        int index = fi.Name.IndexOf('.');
                        Dtlsfilename = index < 0 ? fi.Name : fi.Name.Remove(index);
                        if (Dtlsfilename == rename)
                            filenameexists = true;
                    }
                    dr.Close();
                    sqlcon.CloseConnection();
                }
            }
            else if (frmFMEATree.FmeaAttachDocsflag == true)
            {
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // int.Parse throws a FormatException if the stored FmeaID text is not a whole
                    // number, and the click then fails before any row is read.
                    OleDbDataReader dr = con.readFmeaAttachDR(int.Parse(Properties.Settings.Default.FmeaID.ToString()));
                    while (dr.Read())
                    {
                        FileInfo fi = new FileInfo(dr["FileName"].ToString());
                        int index = fi.Name.IndexOf('.');
                        Dtlsfilename = index < 0 ? fi.Name : fi.Name.Remove(index);
                        if (Dtlsfilename == rename)
                            filenameexists = true;
                    }
                    dr.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr = sqlcon.readFmeaAttachDR(int.Parse(Properties.Settings.Default.FmeaID.ToString()));
                    while (dr.Read())
                    {
                        FileInfo fi = new FileInfo(dr["FileName"].ToString());
                        int index = fi.Name.IndexOf('.');
                        Dtlsfilename = index < 0 ? fi.Name : fi.Name.Remove(index);
                        if (Dtlsfilename == rename)
                            filenameexists = true;
                    }
                    dr.Close();
                    sqlcon.CloseConnection();
                }

            }
            else if (frmEffect_Cause.FmAttachDocsflag == true)
            {
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Failure-mode attachments are looked up by both FmeaID and FMID, and both
                    // must parse as integers.
                    OleDbDataReader dr = con.readFMAttach(int.Parse(Properties.Settings.Default.FmeaID.ToString()), int.Parse(Properties.Settings.Default.FMID.ToString()));
                    while (dr.Read())
                    {
                        FileInfo fi = new FileInfo(dr["FileName"].ToString());
                        int index = fi.Name.IndexOf('.');
                        Dtlsfilename = index < 0 ? fi.Name : fi.Name.Remove(index);
                        if (Dtlsfilename == rename)
                            filenameexists = true;
                    }
                    dr.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr = sqlcon.readFMAttach(int.Parse(Properties.Settings.Default.FmeaID.ToString()), int.Parse(Properties.Settings.Default.FMID.ToString()));
                    while (dr.Read())
                    {
                        FileInfo fi = new FileInfo(dr["FileName"].ToString());
                        int index = fi.Name.IndexOf('.');
                        Dtlsfilename = index < 0 ? fi.Name : fi.Name.Remove(index);
                        if (Dtlsfilename == rename)
                            filenameexists = true;
                    }
                    dr.Close();
                    sqlcon.CloseConnection();
                }
            }
            // When a clash is found, replacedname is left as it was, so it keeps any value from an
            // earlier rename rather than being reset to empty.
            if (filenameexists == false)
                replacedname = rename;
        }
    }
}

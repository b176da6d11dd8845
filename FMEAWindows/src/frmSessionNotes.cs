/*
 * Shows and edits the notes of one FMEA's current session, reading and writing through the Access
 * or SQL module chosen by the Database setting. The caller must set FMEAID, FMEAName and
 * FMEADescription before the form is shown, since Load builds the heading from them and reads both
 * tables by FMEAID.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Notes of the current FMEA session. They are kept in the current-session table; when the
    /// FMEA is closed, frmFMEATree moves them to the FMEA's session history, shown below them.
    /// </summary>
    public partial class frmSessionNotes : Form
    {
        public bool IscloudLogin = false;
        AccessModule.AccessDB con;
        /// <summary>
        /// Both connection objects exist, but only the one matching
        /// Properties.Settings.Default.Database is used. If the setting is neither value, nothing
        /// is read or saved.
        /// </summary>
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        public string FMEAID = "";
        public string FMEAName = "";
        public string FMEADescription = "";

        public frmSessionNotes(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            // IscloudLogin picks the AccessDB constructor: the parameterless one for a local
            // login, the bool overload for a cloud login.
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        private void frmSessionNotes_Load(object sender, EventArgs e)
        {
            lbl_fmea.Text = "FMEA : " + FMEAName + " - " + FMEADescription;
            // Convert.ToInt32 throws on an empty or non-numeric FMEAID, so the form cannot load
            // without a valid id.
            int id = Convert.ToInt32(FMEAID);
            DataTable current = new DataTable();
            DataTable history = new DataTable();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                current.Load(con.ReadCurrentSession(id));
                history.Load(con.ReadFMEASession(id));
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                current.Load(sqlcon.ReadCurrentSession(id));
                history.Load(sqlcon.ReadFMEASession(id));
                sqlcon.CloseConnection();
            }
            // Each row overwrites the text box, so if several current-session rows exist, only the
            // last row's notes are shown.
            foreach (DataRow row in current.Rows)
                txt_notes.Text = row["Notes"].ToString();
            foreach (DataRow row in history.Rows)
                dgv_history.Rows.Add(row["FMEADate"].ToString(), row["Notes"].ToString());
        }

        /// <summary>This FMEA's current-session row is emptied, then its notes are written.</summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            int id = Convert.ToInt32(FMEAID);
            string now = DateTime.Now.ToString();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Deleting before inserting leaves one current-session row per save instead of
                // adding another row each time.
                con.DeleteCurrentSession(id).ExecuteNonQuery();
                con.InsertCurrentSession(id, now, txt_notes.Text).ExecuteNonQuery();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                sqlcon.DeleteCurrentSession(id).ExecuteNonQuery();
                sqlcon.InsertCurrentSession(id, now, txt_notes.Text).ExecuteNonQuery();
                sqlcon.CloseConnection();
            }
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

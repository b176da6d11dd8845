/*
 * Shows two rating scales and hands the chosen values back to the caller. Load calls ReadScale
 * once per scale. ReadScale looks up the FmeaType of the FMEA id in the settings to pick design or
 * process tables and the name of the rating column, reads the rows into a DataTable and filters it
 * to enabled ratings; ShowScale then binds that table to its grid. On an assign button,
 * SelectedRating takes the number from the selected row of each grid the button's tag calls for,
 * and the form closes with OK only when each needed row is selected.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Shows the occurrence and detection rating scales of the open FMEA's type (design or
    /// process, enabled ratings only). Each assign button names in its Tag what it assigns
    /// ("AssignOcc", "AssignDet", "AssignOcc_Det"); the caller reads btnClicked, occurance and
    /// detection on OK.
    /// </summary>
    public partial class frmOcc_DetGuidelines : Form
    {
        public bool IscloudLogin = false;
        /// <summary>
        /// Built in the constructor, where the cloud flag picks which AccessDB constructor is used;
        /// sqlcon is created the same way whatever the flag.
        /// </summary>
        AccessModule.AccessDB con;
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();

        public string btnClicked = "";
        public object occurance;
        public object detection;
        /// <summary>
        /// Filled by Load through ReadScale's out parameter and later passed to SelectedRating, so
        /// the assign buttons read the column that matches the scale actually loaded: design
        /// occurrence uses "Rank", the others "Rating".
        /// </summary>
        string occColumn, detColumn;

        public frmOcc_DetGuidelines(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        private void frmOcc_DetGuidelines_Load(object sender, EventArgs e)
        {
            try
            {
                // Occurrence is read and bound before detection. ReadScale releases the module
                // connection before it returns, so the second read does not start while a reader
                // from the first is open.
                ShowScale(dgvOccurrence, ReadScale(con, sqlcon, 'O', out occColumn));
                ShowScale(dgvDetection, ReadScale(con, sqlcon, 'D', out detColumn));
            }
            catch (Exception ex)
            {
                // An exception stops at the first failing read: a failed occurrence read leaves
                // both grids unbound, and a failed detection read leaves only detection unbound.
                // The form stays open either way.
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_assign_Click(object sender, EventArgs e)
        {
            // The tag decides which grids are read. "AssignOcc_Det" matches neither name tested
            // below, so both ratings are read; "AssignDet" skips occurrence and "AssignOcc" skips
            // detection.
            btnClicked = ((Button)sender).Tag.ToString();
            if (btnClicked != "AssignDet")
            {
                occurance = SelectedRating(dgvOccurrence, occColumn);
                // A null rating means SelectedRating has already asked the user to pick a row.
                // Returning keeps the dialog open, but btnClicked and any rating read earlier in
                // this click keep their new values.
                if (occurance == null) return;
            }
            if (btnClicked != "AssignOcc")
            {
                detection = SelectedRating(dgvDetection, detColumn);
                if (detection == null) return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Reads one rating scale ('S'everity, 'O'ccurrence or 'D'etection) of the open FMEA's
        /// type, filtered to the enabled ratings. ratingColumn is the column holding the number:
        /// "Rank" for design occurrence, "Rating" for the others.
        /// </summary>
        internal static DataTable ReadScale(AccessModule.AccessDB con, SqlModule.SqlDBModule sqlcon, char scale, out string ratingColumn)
        {
            string db = Properties.Settings.Default.Database;
            string fmeaid = Properties.Settings.Default.FmeaID;
            // Design is the default when no FMEA id is set, when the database setting names
            // neither module, or when the details query gives no row.
            bool design = true;
            IDataReader dr = null;
            if (fmeaid != "")
            {
                if (db == "AccessDB")
                    dr = con.readSelectedFMEADetails(int.Parse(fmeaid));
                else if (db == "SqlDB")
                    dr = sqlcon.readSelectedFMEADetails(int.Parse(fmeaid));
                if (dr != null)
                {
                    // Only "P" selects the process scales; any other FmeaType, including an empty
                    // one, counts as design.
                    if (dr.Read())
                        design = dr["FmeaType"].ToString() != "P";
                    dr.Close();
                }
                // The details reader is closed and the connection released before the scale query
                // runs on the same module.
                CloseDB(con, sqlcon);
            }
            // For example, a process FMEA asked for 'O' gets "Rating", a design FMEA asked for 'O'
            // gets "Rank", and 'S' or 'D' always gets "Rating".
            ratingColumn = (design && scale == 'O') ? "Rank" : "Rating";
            dr = null;
            if (db == "AccessDB")
            {
                // Any scale letter other than 'S' or 'O' reads the detection table.
                if (scale == 'S') dr = design ? con.readDesignSeverity() : con.readProcessSeverity();
                else if (scale == 'O') dr = design ? con.readDesignOccurrence() : con.readProcessOccurrence();
                else dr = design ? con.readDesignDetection() : con.readProcessDetection();
            }
            else if (db == "SqlDB")
            {
                if (scale == 'S') dr = design ? sqlcon.readDesignSeverity() : sqlcon.readProcessSeverity();
                else if (scale == 'O') dr = design ? sqlcon.readDesignOccurrence() : sqlcon.readProcessOccurrence();
                else dr = design ? sqlcon.readDesignDetection() : sqlcon.readProcessDetection();
            }
            DataTable dt = new DataTable();
            // With neither database setting, dr stays null and an empty table with no columns is
            // returned, so the grid shows nothing.
            if (dr != null)
            {
                dt.Load(dr);
                dr.Close();
            }
            CloseDB(con, sqlcon);
            // The filter sits on the DefaultView, which is what a bound grid displays, so disabled
            // ratings stay in the table but are not shown. A table without a checkYN column is
            // shown unfiltered.
            if (dt.Columns.Contains("checkYN"))
                dt.DefaultView.RowFilter = "checkYN = 'true'";
            return dt;
        }

        internal static void CloseDB(AccessModule.AccessDB con, SqlModule.SqlDBModule sqlcon)
        {
            if (Properties.Settings.Default.Database == "AccessDB")
                con.CloseConnection();
            else if (Properties.Settings.Default.Database == "SqlDB")
                sqlcon.CloseConnection();
        }

        /// <summary>Binds the scale to the grid and hides its enabled flag.</summary>
        internal static void ShowScale(DataGridView grid, DataTable scale)
        {
            grid.DataSource = scale;
            // Grid columns exist only after DataSource is set. The name test ignores case, so a
            // column named CheckYN is hidden too.
            foreach (DataGridViewColumn col in grid.Columns)
                if (string.Equals(col.DataPropertyName, "checkYN", StringComparison.OrdinalIgnoreCase))
                    col.Visible = false;
        }

        /// <summary>The rating of the selected row as an int (the rating combo boxes hold ints), or null.</summary>
        internal static object SelectedRating(DataGridView grid, string ratingColumn)
        {
            if (grid.CurrentRow == null || grid.CurrentRow.DataBoundItem == null)
            {
                MessageBox.Show("Please select a rating.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            // The bound item is a DataRowView of the filtered view, so the value comes from the
            // row the user sees selected. Convert.ToInt32 throws on a value that is not numeric.
            return Convert.ToInt32(((DataRowView)grid.CurrentRow.DataBoundItem)[ratingColumn]);
        }
    }
}

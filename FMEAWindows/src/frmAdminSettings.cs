/*
 * Loads the admin settings form. It removes the file upload tab when IscloudLogin is set, hides
 * the database path controls for the server database, then fills the grids from the database. Each
 * fill checks Properties.Settings.Default.Database, reading through con (OleDb) for "AccessDB" or
 * through sqlcon (SqlClient) for "SqlDB"; any other value leaves these grids empty. Grids are
 * cleared, then filled row by row with a counter that tracks the row just added, and the reader
 * and connection are closed after the last row. The lock grid turns each record's numeric tool
 * type into a label, looks up the tool name and the user's display name per row, and keeps the raw
 * ids in cell tags.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{
    public partial class frmAdminSettings : System.Windows.Forms.Form
    {
        #region Form Events

        /// <summary>
        /// Steps run in this order: tab and control visibility, path values, reports list, then the
        /// custom field, user and six rating-scale grids, then the lock list, and email settings
        /// last. An exception from any reader or conversion propagates out of this handler, so the
        /// steps after it do not run.
        /// </summary>
        private void frmAdminSettings_Load(object sender, EventArgs e)
        {
            #region File Upload Tab Display

            // The file upload tab is found by its Name, not its position, so it is found wherever
            // the designer placed it among the pages.
            foreach (TabPage tp in tcAdminSettings.TabPages)
            {
                if (tp.Name == "tpFileUpload")
                {
                    // Cloud logins lose the tab; for any other login the tab stays and the loop
                    // simply stops.
                    if (IscloudLogin)
                    {
                        tcAdminSettings.TabPages.Remove(tp);
                    }
                    // The loop ends right after the tab is found, so the TabPages collection is
                    // not enumerated any further once Remove has changed it.
                    break;
                }
            }

            #endregion
            // Only the server database hides the label, box and browse button for the database
            // file path; for Access these controls keep their designer visibility.
            if (Properties.Settings.Default.Database == "SqlDB")
            {
                lblBrowseDBPath.Visible = false;
                txtBrowseDBPath.Visible = false;
                label1.Visible = false;
                btn_browseDBpath.Visible = false;
            }
              
            setPathValues();
            // Row index counter: it must equal the index of the row just added, so the grid is
            // cleared first (the unblock buttons load the form again).
            int i = 0;
            dgvReportsList.Rows.Clear();
            // Each report name becomes one row of the reports list, in the order the reader
            // returns them.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr1 = con.readReportDetails();
                while (dr1.Read())
                {
                    dgvReportsList.Rows.Add();
                    dgvReportsList.Rows[i].Cells["colReportsList"].Value = dr1["ReportName"].ToString();
                    i++;
                }
                // The reader and then the connection are closed before moving on, because each
                // Bind method below starts its own read through the same con or sqlcon object.
                dr1.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The server branch gives the same rows; if the setting is neither "AccessDB" nor
                // "SqlDB", the list stays empty after the clear above.
                SqlDataReader dr1 = sqlcon.readReportDetails();
                while (dr1.Read())
                {
                    dgvReportsList.Rows.Add();
                    dgvReportsList.Rows[i].Cells["colReportsList"].Value = dr1["ReportName"].ToString();
                    i++;
                }
                dr1.Close();
                sqlcon.CloseConnection();
            }
            // The six rating-scale binds that follow each clear and refill their own grid, using
            // the same setting check as above.
            BindCustomFieldsGrid();
            BindUserGrid();
            InitializeUserMgmtFields();
            BindProcessSeverityGrid();
            BindProcessOccurrenceGrid();
            BindProcessDetectionGrid();
            BindDesignSeverityGrid();
            BindDesignOccurrenceGrid();
            BindDesignDetectionGrid();
            // The lock list is cleared once and then gets one row per lock record; v tracks the
            // row just added, in the same way as i above.
            dgv_purgedata.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // The Access branch reads locks straight off the open reader, so every name and
                // display-name lookup for a row goes through con while dr2 is still open.
                OleDbDataReader dr2 = con.Read_locks();
                int v = 0;
                while (dr2.Read())
                {
                    dgv_purgedata.Rows.Add();
                    // ToolType chooses both the label and the lookup used for the name. A ToolType
                    // outside 0 to 5 still gets a row from Rows.Add, but none of its cells is set.
                    // An empty or non-numeric ToolType makes Convert.ToInt32 throw.
                    switch (Convert.ToInt32(dr2["ToolType"].ToString()))
                    {
                        // FMEA locks take their displayed name from the FmeaDescription of a
                        // separate search by ToolID. Every case stores the raw ToolID and ToolType
                        // strings in the Tag of the name and type cells.
                        case 0:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr2["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr2["ToolType"].ToString();
                            // ToolID is parsed with Convert.ToInt32 before the search, so a
                            // non-numeric id throws here.
                            OleDbDataReader drFmea = con.searchFMEADescription(Convert.ToInt32(dr2["ToolID"].ToString()));
                            // Only the first row of the search is used. If the search returns no
                            // rows, the name cell stays empty while the other cells are still
                            // filled.
                            if (drFmea.Read()) 
                                dgv_purgedata.Rows[v].Cells["col_toolname"].Value = drFmea["FmeaDescription"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "FMEA";
                            // col_user shows the display name looked up by ToolUserID, while
                            // col_username shows the ToolUserName stored on the lock record
                            // itself.
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = con.readDisplayName(Convert.ToInt32(dr2["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr2["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr2["ToolUserName"].ToString();
                            break;

                        // FTA and ETA locks both take their name from getFEBName with the ToolID;
                        // cases 1 and 2 differ only in the type label.
                        case 1:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr2["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr2["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = con.getFEBName(Convert.ToInt32(dr2["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "FTA";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = con.readDisplayName(Convert.ToInt32(dr2["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr2["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr2["ToolUserName"].ToString();
                            break;

                        case 2:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr2["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr2["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = con.getFEBName(Convert.ToInt32(dr2["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "ETA";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = con.readDisplayName(Convert.ToInt32(dr2["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr2["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr2["ToolUserName"].ToString();
                            break;
                        // Example: a lock with ToolType "3" and ToolID "12" shows getCPName(12) as
                        // its name and "Control Plan (CP)" as its type.
                        case 3:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr2["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr2["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = con.getCPName(Convert.ToInt32(dr2["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "Control Plan (CP)";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = con.readDisplayName(Convert.ToInt32(dr2["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr2["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr2["ToolUserName"].ToString();
                            break;
                        // Process flow chart locks are named through getPFCName; the other cells
                        // are set as in the cases above.
                        case 4:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr2["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr2["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = con.getPFCName(Convert.ToInt32(dr2["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "Process Flow Chart (PFC)";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = con.readDisplayName(Convert.ToInt32(dr2["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr2["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr2["ToolUserName"].ToString();
                            break;
                        // P-diagram locks are named through getPdiagName; their tags, user,
                        // date-time and user name cells are filled exactly as in the other cases.
                        case 5:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr2["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr2["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = con.getPdiagName(Convert.ToInt32(dr2["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "P-diagram";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = con.readDisplayName(Convert.ToInt32(dr2["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr2["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr2["ToolUserName"].ToString();
                            break;
                    }
                    // v advances for every lock record, matched or not, so it always points at the
                    // row added for the next record.
                    v++;
                }
                // The reader is closed only after all rows are filled, because the lookups above
                // ran while it was still open.
                dr2.Close();
                con.CloseConnection();
            }

            else if (Properties.Settings.Default.Database == "SqlDB") 
            {
                SqlDataReader dr2 = sqlcon.Read_locks();
                // The server branch loads every lock into a DataTable first, so all lock rows are
                // read off the reader before any of the per-row lookups through sqlcon below are
                // made.
                DataTable dt2=new DataTable();
                dt2.Load(dr2);
                int v = 0;
                foreach(DataRow dr in dt2.Rows)
                {
                    dgv_purgedata.Rows.Add();
                    // The mapping matches the Access branch: 0 FMEA, 1 FTA, 2 ETA, 3 Control Plan,
                    // 4 Process Flow Chart, 5 P-diagram, each with the same lookup made through
                    // sqlcon.
                    switch (Convert.ToInt32(dr["ToolType"].ToString()))
                    {
                        case 0:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr["ToolType"].ToString();
                            // The FMEA description search is also loaded into a DataTable before
                            // any of its values are used.
                            SqlDataReader drFmea = sqlcon.searchFMEADescription(Convert.ToInt32(dr["ToolID"].ToString()));
                            DataTable dtFmea = new DataTable();
                            dtFmea.Load(drFmea);
                            // Unlike the Access branch, every returned row is visited and each one
                            // overwrites the cell, so the last row's FmeaDescription is the one
                            // shown; with no rows the cell stays empty.
                            foreach(DataRow drf in dtFmea.Rows)
                                dgv_purgedata.Rows[v].Cells["col_toolname"].Value = drf["FmeaDescription"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "FMEA";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = sqlcon.readDisplayName(Convert.ToInt32(dr["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr["ToolUserName"].ToString();
                            break;

                        case 1:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = sqlcon.getFEBName(Convert.ToInt32(dr["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "FTA";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = sqlcon.readDisplayName(Convert.ToInt32(dr["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr["ToolUserName"].ToString();
                            break;

                        case 2:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = sqlcon.getFEBName(Convert.ToInt32(dr["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "ETA";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = sqlcon.readDisplayName(Convert.ToInt32(dr["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr["ToolUserName"].ToString();
                            break;
                        case 3:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = sqlcon.getCPName(Convert.ToInt32(dr["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "Control Plan (CP)";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = sqlcon.readDisplayName(Convert.ToInt32(dr["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr["ToolUserName"].ToString();
                            break;
                        case 4:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = sqlcon.getPFCName(Convert.ToInt32(dr["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "Process Flow Chart (PFC)";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = sqlcon.readDisplayName(Convert.ToInt32(dr["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr["ToolUserName"].ToString();
                            break;
                        case 5:
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Tag = dr["ToolID"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Tag = dr["ToolType"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_toolname"].Value = sqlcon.getPdiagName(Convert.ToInt32(dr["ToolID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_tooltype"].Value = "P-diagram";
                            dgv_purgedata.Rows[v].Cells["col_user"].Value = sqlcon.readDisplayName(Convert.ToInt32(dr["ToolUserID"].ToString()));
                            dgv_purgedata.Rows[v].Cells["col_datetime"].Value = dr["ToolDatetime"].ToString();
                            dgv_purgedata.Rows[v].Cells["col_username"].Value = dr["ToolUserName"].ToString();
                            break;
                    }
                    // v is incremented for every DataRow, in step with the Rows.Add above,
                    // including rows whose ToolType matched no case.
                    v++;
                }
                // dr2 is closed after the loop, once its rows have already been loaded into dt2.
                dr2.Close();
                sqlcon.CloseConnection();
            }
            // Email settings are bound last, after both lock readers and their connections have
            // been closed.
            BindEmailsettings();
        }
        #endregion

#region Severity Occurrence Detection Ratings
        /// <summary>
        /// Fills the process severity scale with customer and manufacturing effect and criteria
        /// text, the integer rating centred in its cell, and the check flag, keeping the order in
        /// which the reader returns the rows.
        /// </summary>
        private void BindProcessSeverityGrid()
        {
            int i = 0;
            // Clearing first means a rebind replaces the rows instead of appending a second copy,
            // and it keeps i equal to the index of each new row.
            dgvProcessS.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr = con.readProcessSeverity();
                while (dr.Read())
                {
                    dgvProcessS.Rows.Add();
                    dgvProcessS.Rows[i].Cells["Cust_EffectProcessS"].Value = ReplaceUnderscore_SingleQuotes(dr["Cust_Effect"].ToString());
                    dgvProcessS.Rows[i].Cells["Cust_CriteriaProcessS"].Value = ReplaceUnderscore_SingleQuotes(dr["Cust_Criteria"].ToString());
                    dgvProcessS.Rows[i].Cells["Mfg_EffectProcessS"].Value = ReplaceUnderscore_SingleQuotes(dr["Mfg_Effect"].ToString());
                    dgvProcessS.Rows[i].Cells["Mfg_CriteriaProcessS"].Value = ReplaceUnderscore_SingleQuotes(dr["Mfg_Criteria"].ToString());
                    // Convert.ToInt32 takes the stored Rating as it is: a null Rating (DBNull)
                    // throws, and a string that is not a whole number throws a FormatException,
                    // which stops the bind with the rows added so far.
                    dgvProcessS.Rows[i].Cells["RatingProcessS"].Value = Convert.ToInt32(dr["Rating"]);
                    dgvProcessS.Rows[i].Cells["RatingProcessS"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // The string comparison is case-sensitive. Only a stored "true" checks the box.
                    // "True", "1", null or anything else leaves it clear. The update reads the
                    // box back with Convert.ToInt32, which gives 1 for checked.
                    if (dr["CheckYN"].ToString() == "true")
                        dgvProcessS.Rows[i].Cells["CheckYNProcessS"].Value = true;
                    else
                        dgvProcessS.Rows[i].Cells["CheckYNProcessS"].Value = false;
                    i++;
                }
                // The reader is closed before the connection, and both are closed before the next
                // Bind method starts its own read.
                dr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // Server branch: same columns and the same check rule as the Access branch above.
                SqlDataReader dr = sqlcon.readProcessSeverity();
                while (dr.Read())
                {
                    dgvProcessS.Rows.Add();
                    dgvProcessS.Rows[i].Cells["Cust_EffectProcessS"].Value = ReplaceUnderscore_SingleQuotes(dr["Cust_Effect"].ToString());
                    dgvProcessS.Rows[i].Cells["Cust_CriteriaProcessS"].Value = ReplaceUnderscore_SingleQuotes(dr["Cust_Criteria"].ToString());
                    dgvProcessS.Rows[i].Cells["Mfg_EffectProcessS"].Value = ReplaceUnderscore_SingleQuotes(dr["Mfg_Effect"].ToString());
                    dgvProcessS.Rows[i].Cells["Mfg_CriteriaProcessS"].Value = ReplaceUnderscore_SingleQuotes(dr["Mfg_Criteria"].ToString());
                    dgvProcessS.Rows[i].Cells["RatingProcessS"].Value = Convert.ToInt32(dr["Rating"]);
                    dgvProcessS.Rows[i].Cells["RatingProcessS"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    if (dr["CheckYN"].ToString() == "true")
                        dgvProcessS.Rows[i].Cells["CheckYNProcessS"].Value = true;
                    else
                        dgvProcessS.Rows[i].Cells["CheckYNProcessS"].Value = false;
                    i++;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }            
        }

        /// <summary>
        /// Fills the process occurrence scale: probability, failure rate, rating and the check
        /// flag.
        /// </summary>
        private void BindProcessOccurrenceGrid()
        {
            int i = 0;
            dgvProcessO.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr = con.readProcessOccurrence();
                while (dr.Read())
                {
                    dgvProcessO.Rows.Add();
                    dgvProcessO.Rows[i].Cells["ProbabilityProcessO"].Value = ReplaceUnderscore_SingleQuotes(dr["Probability"].ToString());
                    dgvProcessO.Rows[i].Cells["FailureRateProcessO"].Value = ReplaceUnderscore_SingleQuotes(dr["FailureRate"].ToString());
                    // Rating is converted in the same way as in the severity grid, so a null or
                    // non-numeric value throws here as well.
                    dgvProcessO.Rows[i].Cells["RatingProcessO"].Value = Convert.ToInt32(dr["Rating"]);
                    dgvProcessO.Rows[i].Cells["RatingProcessO"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // The flag column is read by the name checkYN here. Only the exact string
                    // "true" checks the box, so "True", "1" or a null value leaves it clear.
                    if (dr["checkYN"].ToString() == "true")
                        dgvProcessO.Rows[i].Cells["CheckYNProcessO"].Value = true;
                    else
                        dgvProcessO.Rows[i].Cells["CheckYNProcessO"].Value = false;
                    i++;
                }
                dr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The server branch fills the same four columns with the same conversion and check
                // rules through sqlcon.
                SqlDataReader dr = sqlcon.readProcessOccurrence();
                while (dr.Read())
                {
                    dgvProcessO.Rows.Add();
                    dgvProcessO.Rows[i].Cells["ProbabilityProcessO"].Value = ReplaceUnderscore_SingleQuotes(dr["Probability"].ToString());
                    dgvProcessO.Rows[i].Cells["FailureRateProcessO"].Value = ReplaceUnderscore_SingleQuotes(dr["FailureRate"].ToString());
                    dgvProcessO.Rows[i].Cells["RatingProcessO"].Value = Convert.ToInt32(dr["Rating"]);
                    dgvProcessO.Rows[i].Cells["RatingProcessO"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    if (dr["checkYN"].ToString() == "true")
                        dgvProcessO.Rows[i].Cells["CheckYNProcessO"].Value = true;
                    else
                        dgvProcessO.Rows[i].Cells["CheckYNProcessO"].Value = false;
                    i++;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
           
        }
        /// <summary>
        /// Fills the process detection scale with detection, criteria and likelihood of detection
        /// text, the centred rating and the check flag, reading through con or sqlcon according to
        /// the database setting.
        /// </summary>
        private void BindProcessDetectionGrid()
        {
            int i = 0;
            dgvProcessD.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr = con.readProcessDetection();
                while (dr.Read())
                {
                    dgvProcessD.Rows.Add();
                    dgvProcessD.Rows[i].Cells["DetectionProcessD"].Value = ReplaceUnderscore_SingleQuotes(dr["Detection"].ToString());
                    dgvProcessD.Rows[i].Cells["CriteriaProcessD"].Value = ReplaceUnderscore_SingleQuotes(dr["Criteria"].ToString());
                    dgvProcessD.Rows[i].Cells["Likelihood_of_DetectionProcessD"].Value = ReplaceUnderscore_SingleQuotes(dr["Likelihood_of_Detection"].ToString());
                    // Rating must convert to an integer, and its cell is centred row by row as
                    // each row is filled.
                    dgvProcessD.Rows[i].Cells["RatingProcessD"].Value = Convert.ToInt32(dr["Rating"]);
                    dgvProcessD.Rows[i].Cells["RatingProcessD"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // Exact, case-sensitive match on "true". Every other value, null included,
                    // leaves the box clear.
                    if (dr["checkYN"].ToString() == "true")
                        dgvProcessD.Rows[i].Cells["CheckYNProcessD"].Value = true;
                    else
                        dgvProcessD.Rows[i].Cells["CheckYNProcessD"].Value = false;
                    i++;
                }
                dr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The server branch fills identical columns and uses the same exact-match rule for
                // checkYN.
                SqlDataReader dr = sqlcon.readProcessDetection();
                while (dr.Read())
                {
                    dgvProcessD.Rows.Add();
                    dgvProcessD.Rows[i].Cells["DetectionProcessD"].Value = ReplaceUnderscore_SingleQuotes(dr["Detection"].ToString());
                    dgvProcessD.Rows[i].Cells["CriteriaProcessD"].Value = ReplaceUnderscore_SingleQuotes(dr["Criteria"].ToString());
                    dgvProcessD.Rows[i].Cells["Likelihood_of_DetectionProcessD"].Value = ReplaceUnderscore_SingleQuotes(dr["Likelihood_of_Detection"].ToString());
                    dgvProcessD.Rows[i].Cells["RatingProcessD"].Value = Convert.ToInt32(dr["Rating"]);
                    dgvProcessD.Rows[i].Cells["RatingProcessD"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    if (dr["checkYN"].ToString() == "true")
                        dgvProcessD.Rows[i].Cells["CheckYNProcessD"].Value = true;
                    else
                        dgvProcessD.Rows[i].Cells["CheckYNProcessD"].Value = false;
                    i++;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
           
        }

        /// <summary>
        /// Fills the design severity scale with effect and criteria text, the centred rating and
        /// the check flag, adding one row per reader row.
        /// </summary>
        private void BindDesignSeverityGrid()
        {
            int i = 0;
            dgvDesignS.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Access rows come from con.readDesignSeverity; the reader and the connection are
                // closed after the last row.
                OleDbDataReader dr = con.readDesignSeverity();
                while (dr.Read())
                {
                    dgvDesignS.Rows.Add();
                    dgvDesignS.Rows[i].Cells["EffectDesignS"].Value = ReplaceUnderscore_SingleQuotes(dr["Effect"].ToString());
                    dgvDesignS.Rows[i].Cells["CriteriaDesignS"].Value = ReplaceUnderscore_SingleQuotes(dr["Criteria"].ToString());
                    // A null or non-numeric Rating makes Convert.ToInt32 throw, which stops the
                    // bind with the rows added so far.
                    dgvDesignS.Rows[i].Cells["RatingDesignS"].Value = Convert.ToInt32(dr["Rating"]);
                    dgvDesignS.Rows[i].Cells["RatingDesignS"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    
                    // Only the lowercase string "true" checks the box.
                    if (dr["CheckYN"].ToString() == "true")
                        dgvDesignS.Rows[i].Cells["CheckYNDesignS"].Value = true;
                    else
                        dgvDesignS.Rows[i].Cells["CheckYNDesignS"].Value = false;
                    i++;
                }
                dr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The server branch fills the same three columns and applies the same CheckYN rule
                // through sqlcon.
                SqlDataReader dr = sqlcon.readDesignSeverity();
                while (dr.Read())
                {
                    dgvDesignS.Rows.Add();
                    dgvDesignS.Rows[i].Cells["EffectDesignS"].Value = ReplaceUnderscore_SingleQuotes(dr["Effect"].ToString());
                    dgvDesignS.Rows[i].Cells["CriteriaDesignS"].Value = ReplaceUnderscore_SingleQuotes(dr["Criteria"].ToString());
                    dgvDesignS.Rows[i].Cells["RatingDesignS"].Value = Convert.ToInt32(dr["Rating"]);
                    dgvDesignS.Rows[i].Cells["RatingDesignS"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    
                    if (dr["CheckYN"].ToString() == "true")
                        dgvDesignS.Rows[i].Cells["CheckYNDesignS"].Value = true;
                    else
                        dgvDesignS.Rows[i].Cells["CheckYNDesignS"].Value = false;
                    i++;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
            
        }

        /// <summary>
        /// Fills the design occurrence scale with likelihood of failure text, criteria over life
        /// and per item, the rank shown in the rating column, and the check flag.
        /// </summary>
        private void BindDesignOccurrenceGrid()
        {
            int i = 0;
            dgvDesignO.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr = con.readDesignOccurrence();
                while (dr.Read())
                {
                    dgvDesignO.Rows.Add();
                    dgvDesignO.Rows[i].Cells["Likelihood_of_FailureDesignO"].Value = ReplaceUnderscore_SingleQuotes(dr["Likelihood_of_Failure"].ToString());
                    dgvDesignO.Rows[i].Cells["Criteria_LifeDesignO"].Value = ReplaceUnderscore_SingleQuotes(dr["Criteria_Life"].ToString());
                    dgvDesignO.Rows[i].Cells["Criteria_Per_ItemDesignO"].Value = ReplaceUnderscore_SingleQuotes(dr["Criteria_Per_Item"].ToString());
                    // The rating cell is filled from the Rank column, not from Rating as in the
                    // other scales; a null or non-numeric Rank throws.
                    dgvDesignO.Rows[i].Cells["RatingDesignO"].Value = Convert.ToInt32(dr["Rank"]);
                    dgvDesignO.Rows[i].Cells["RatingDesignO"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // Case-sensitive test: anything but "true" leaves the box clear.
                    if (dr["checkYN"].ToString() == "true")                   
                        dgvDesignO.Rows[i].Cells["CheckYNDesignO"].Value = true;                    
                    else
                        dgvDesignO.Rows[i].Cells["CheckYNDesignO"].Value = false;
                    i++;
                }
                dr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // Server branch: reads Rank as well, with the same check rule.
                SqlDataReader dr = sqlcon.readDesignOccurrence();
                while (dr.Read())
                {
                    dgvDesignO.Rows.Add();
                    dgvDesignO.Rows[i].Cells["Likelihood_of_FailureDesignO"].Value = ReplaceUnderscore_SingleQuotes(dr["Likelihood_of_Failure"].ToString());
                    dgvDesignO.Rows[i].Cells["Criteria_LifeDesignO"].Value = ReplaceUnderscore_SingleQuotes(dr["Criteria_Life"].ToString());
                    dgvDesignO.Rows[i].Cells["Criteria_Per_ItemDesignO"].Value = ReplaceUnderscore_SingleQuotes(dr["Criteria_Per_Item"].ToString());
                    dgvDesignO.Rows[i].Cells["RatingDesignO"].Value = Convert.ToInt32(dr["Rank"]);
                    dgvDesignO.Rows[i].Cells["RatingDesignO"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    if (dr["checkYN"].ToString() == "true")
                        dgvDesignO.Rows[i].Cells["CheckYNDesignO"].Value = true;
                    else
                        dgvDesignO.Rows[i].Cells["CheckYNDesignO"].Value = false;
                    i++;
                }
                // Closing the reader and then the connection ends the last of the rating-scale
                // binds called from the form load.
                dr.Close();
                sqlcon.CloseConnection();
            }
           
        }
        #endregion
    }
}

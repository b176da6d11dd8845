/*
 * Loads and saves the rating tables for the admin form's design and process tabs, and lists,
 * searches and loads users for the user-management tab. Every data path branches on
 * Properties.Settings.Default.Database: "AccessDB" goes to the OLE DB layer con and "SqlDB" to the
 * SQL Server layer sqlcon. Each branch closes its reader and calls CloseConnection on the layer it
 * used. Text read from the database goes through ReplaceUnderscore_SingleQuotes and text written
 * goes through ReplaceSingleQuotes_Underscore, so the two calls must stay paired on each column.
 * User rows keep their UserID in the row Tag, which the selection handler turns back into an
 * integer key to load that one user into the edit fields.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace FMEAWindows
{
    public partial class frmAdminSettings : Form
    {
        /// <summary>
        /// Rebuilds the design detection grid from the data layer, one grid row per record in
        /// reader order. Each row is added empty and then filled by index, so noofrecords must
        /// equal the index of the row just added. Clearing the rows first makes the first record
        /// land at index 0. When the setting matches neither database value, the grid is left
        /// empty.
        /// </summary>
        private void BindDesignDetectionGrid()
        {
            int noofrecords = 0;

            dgvDesignD.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader oledbReader = con.readDesignDetection();

                while (oledbReader.Read())
                {
                    dgvDesignD.Rows.Add();
                    // Text columns are mapped back with ReplaceUnderscore_SingleQuotes, the
                    // counterpart of ReplaceSingleQuotes_Underscore used when
                    // btn_updatedesign_Click saves this same grid.
                    dgvDesignD.Rows[noofrecords].Cells["DetectionDesignD"].Value = ReplaceUnderscore_SingleQuotes(oledbReader["Detection"].ToString());
                    dgvDesignD.Rows[noofrecords].Cells["CriteriaDesignD"].Value = ReplaceUnderscore_SingleQuotes(oledbReader["Criteria"].ToString());
                    dgvDesignD.Rows[noofrecords].Cells["Likelihood_of_DetectionDesignD"].Value = ReplaceUnderscore_SingleQuotes(oledbReader["Likelihood_of_Detection"].ToString());
                    // Convert.ToInt32 throws on a rating it cannot convert, DBNull included, which
                    // stops the load at that row with the earlier rows already in the grid. The
                    // rating cell is centred row by row because the style is set per cell here.
                    dgvDesignD.Rows[noofrecords].Cells["RatingDesignD"].Value = Convert.ToInt32(oledbReader["Rating"]);
                    dgvDesignD.Rows[noofrecords].Cells["RatingDesignD"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // The flag is stored as text, and only the exact lowercase string "true"
                    // checks the box. "True", "1" or an empty value all leave it unchecked. This
                    // matches the "true"/"false" strings the save handlers write.
                    if (oledbReader["checkYN"].ToString() == "true")
                        dgvDesignD.Rows[noofrecords].Cells["CheckYNDesignD"].Value = true;
                    else
                        dgvDesignD.Rows[noofrecords].Cells["CheckYNDesignD"].Value = false;
                    noofrecords++;
                }
                // The reader and then the connection are closed on the same layer that produced
                // them. The SqlDB branch below mirrors this with sqlcon.
                oledbReader.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // Same row-by-row fill as the Access branch, reading the same column names through
                // the SQL Server layer.
                SqlDataReader sqlReader = sqlcon.readDesignDetection();

                while (sqlReader.Read())
                {
                    dgvDesignD.Rows.Add();
                    dgvDesignD.Rows[noofrecords].Cells["DetectionDesignD"].Value = ReplaceUnderscore_SingleQuotes(sqlReader["Detection"].ToString());
                    dgvDesignD.Rows[noofrecords].Cells["CriteriaDesignD"].Value = ReplaceUnderscore_SingleQuotes(sqlReader["Criteria"].ToString());
                    dgvDesignD.Rows[noofrecords].Cells["Likelihood_of_DetectionDesignD"].Value = ReplaceUnderscore_SingleQuotes(sqlReader["Likelihood_of_Detection"].ToString());
                    dgvDesignD.Rows[noofrecords].Cells["RatingDesignD"].Value = Convert.ToInt32(sqlReader["Rating"]);
                    dgvDesignD.Rows[noofrecords].Cells["RatingDesignD"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    if (sqlReader["checkYN"].ToString() == "true")
                        dgvDesignD.Rows[noofrecords].Cells["CheckYNDesignD"].Value = true;
                    else
                        dgvDesignD.Rows[noofrecords].Cells["CheckYNDesignD"].Value = false;
                    noofrecords++;
                }
                sqlReader.Close();
                sqlcon.CloseConnection();
            }
        }

        /// <summary>
        /// Saves every row of the process grid on the selected tcProcess tab: 0 is severity, 1 is
        /// occurrence and 2 is detection. Rows are validated and written one at a time, so a blank
        /// cell stops the loop at that row after all earlier rows are already stored, and the
        /// success message is skipped. Nothing spans rows: each row's command runs and the
        /// connection is closed before the next row.
        /// </summary>
        private void btn_updateprocess_Click(object sender, EventArgs e)
        {

            if (tcProcess.SelectedIndex == 0)//PROCESS SEVERITY
            {
                string tempYN = "";
                for (int i = 0; i < dgvProcessS.Rows.Count; i++)
                {
                    // Convert.ToInt32 turns a checked box (true) into 1 and an unchecked or null
                    // cell into 0. These are written as the strings "true" or "false", the same
                    // strings BindDesignDetectionGrid compares against for its grid.
                    if (Convert.ToInt32(dgvProcessS.Rows[i].Cells["CheckYNProcessS"].Value) == 1)
                        tempYN = "true";
                    else
                        tempYN = "false";
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Convert.ToString turns a null cell into an empty string, so an untouched
                        // cell is caught here. Calling Value.ToString() directly on such a cell,
                        // as the update call below does, would throw instead. The check covers the
                        // customer and manufacturing effect and criteria columns plus the rating.
                        if (string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["Cust_EffectProcessS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["Cust_CriteriaProcessS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["Mfg_EffectProcessS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["Mfg_CriteriaProcessS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["RatingProcessS"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // Each text cell goes through ReplaceSingleQuotes_Underscore before it is
                        // passed on. The rating must convert to an integer, so text such as "high"
                        // passes the blank check but throws a FormatException here.
                        OleDbCommand dbCommandupdateprocessS = con.updateProcessSeverity(ReplaceSingleQuotes_Underscore(dgvProcessS.Rows[i].Cells["Cust_EffectProcessS"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessS.Rows[i].Cells["Cust_CriteriaProcessS"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessS.Rows[i].Cells["Mfg_EffectProcessS"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessS.Rows[i].Cells["Mfg_CriteriaProcessS"].Value.ToString()), tempYN, Convert.ToInt32(dgvProcessS.Rows[i].Cells["RatingProcessS"].Value));
                        dbCommandupdateprocessS.ExecuteNonQuery();
                        // The connection is closed after every row, so a grid of 10 rows means 10
                        // separate executions and 10 closes.
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // SQL Server path: same blank check, argument order and per-row close as
                        // the Access path above, but through sqlcon.
                        if (string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["Cust_EffectProcessS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["Cust_CriteriaProcessS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["Mfg_EffectProcessS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["Mfg_CriteriaProcessS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessS.Rows[i].Cells["RatingProcessS"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        SqlCommand dbCommandupdateprocessS = sqlcon.updateProcessSeverity(ReplaceSingleQuotes_Underscore(dgvProcessS.Rows[i].Cells["Cust_EffectProcessS"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessS.Rows[i].Cells["Cust_CriteriaProcessS"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessS.Rows[i].Cells["Mfg_EffectProcessS"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessS.Rows[i].Cells["Mfg_CriteriaProcessS"].Value.ToString()), tempYN, Convert.ToInt32(dgvProcessS.Rows[i].Cells["RatingProcessS"].Value));
                        dbCommandupdateprocessS.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
                // Shown once the loop finishes without an early return, which also happens when
                // neither database branch ran for any row.
                MessageBox.Show("Data updated successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }


            // These are separate if blocks, not else-if, but SelectedIndex holds one value, so at
            // most one block runs. A tab index above 2 saves nothing.
            if (tcProcess.SelectedIndex == 1)//PROCESS OCCURRENCE
            {
                string tempYN = "";
                for (int i = 0; i < dgvProcessO.Rows.Count; i++)
                {
                    if (Convert.ToInt32(dgvProcessO.Rows[i].Cells["CheckYNProcessO"].Value) == 1)
                        tempYN = "true";
                    else
                        tempYN = "false";

                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Occurrence rows need probability, failure rate and rating. The flag
                        // needs no check because it is always "true" or "false" by this point.
                        if (string.IsNullOrEmpty(Convert.ToString(dgvProcessO.Rows[i].Cells["ProbabilityProcessO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessO.Rows[i].Cells["FailureRateProcessO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessO.Rows[i].Cells["RatingProcessO"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Arguments are the two converted text cells, the flag string, then the
                        // integer rating, in that order.
                        OleDbCommand dbCommandupdateprocessO = con.updateProcessOccurrence(ReplaceSingleQuotes_Underscore(dgvProcessO.Rows[i].Cells["ProbabilityProcessO"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessO.Rows[i].Cells["FailureRateProcessO"].Value.ToString()), tempYN, Convert.ToInt32(dgvProcessO.Rows[i].Cells["RatingProcessO"].Value));
                        dbCommandupdateprocessO.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(dgvProcessO.Rows[i].Cells["ProbabilityProcessO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessO.Rows[i].Cells["FailureRateProcessO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessO.Rows[i].Cells["RatingProcessO"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Mirrors the Access call above with the same argument order, executed and
                        // closed through sqlcon.
                        SqlCommand sqlCommandupdateprocessO = sqlcon.updateProcessOccurrence(ReplaceSingleQuotes_Underscore(dgvProcessO.Rows[i].Cells["ProbabilityProcessO"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessO.Rows[i].Cells["FailureRateProcessO"].Value.ToString()), tempYN, Convert.ToInt32(dgvProcessO.Rows[i].Cells["RatingProcessO"].Value));
                        sqlCommandupdateprocessO.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }

                }
                MessageBox.Show("Data updated successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Detection tab: same per-row pattern, with the flag read from CheckYNProcessD.
            if (tcProcess.SelectedIndex == 2)//PROCESS DETECTION
            {
                string tempYN = "";
                for (int i = 0; i < dgvProcessD.Rows.Count; i++)
                {
                    if (Convert.ToInt32(dgvProcessD.Rows[i].Cells["CheckYNProcessD"].Value) == 1)
                        tempYN = "true";
                    else
                        tempYN = "false";
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Detection rows need detection, criteria, likelihood of detection and
                        // rating, the same four columns BindDesignDetectionGrid fills for its
                        // design counterpart.
                        if (string.IsNullOrEmpty(Convert.ToString(dgvProcessD.Rows[i].Cells["DetectionProcessD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessD.Rows[i].Cells["CriteriaProcessD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessD.Rows[i].Cells["Likelihood_of_DetectionProcessD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessD.Rows[i].Cells["RatingProcessD"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Three converted text cells, then the flag string, then the rating,
                        // matching the parameter order of updateProcessDetection.
                        OleDbCommand dbCommandupdateprocessD = con.updateProcessDetection(ReplaceSingleQuotes_Underscore(dgvProcessD.Rows[i].Cells["DetectionProcessD"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessD.Rows[i].Cells["CriteriaProcessD"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessD.Rows[i].Cells["Likelihood_of_DetectionProcessD"].Value.ToString()), tempYN, Convert.ToInt32(dgvProcessD.Rows[i].Cells["RatingProcessD"].Value));
                        dbCommandupdateprocessD.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(dgvProcessD.Rows[i].Cells["DetectionProcessD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessD.Rows[i].Cells["CriteriaProcessD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessD.Rows[i].Cells["Likelihood_of_DetectionProcessD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvProcessD.Rows[i].Cells["RatingProcessD"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        SqlCommand sqlCommandupdateprocessD = sqlcon.updateProcessDetection(ReplaceSingleQuotes_Underscore(dgvProcessD.Rows[i].Cells["DetectionProcessD"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessD.Rows[i].Cells["CriteriaProcessD"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvProcessD.Rows[i].Cells["Likelihood_of_DetectionProcessD"].Value.ToString()), tempYN, Convert.ToInt32(dgvProcessD.Rows[i].Cells["RatingProcessD"].Value));
                        sqlCommandupdateprocessD.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
                MessageBox.Show("Data updated successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Saves the design grid on the selected tcDesign tab with the same per-row rules as
        /// btn_updateprocess_Click: validate, convert, execute, close, and stop at the first blank
        /// row. Index 0 is severity, 1 is occurrence and 2 is detection; any other index saves
        /// nothing.
        /// </summary>
        private void btn_updatedesign_Click(object sender, EventArgs e)
        {
            if (tcDesign.SelectedIndex == 0)//DESIGN SEVERITY
            {
                string tempYN = "";
                for (int i = 0; i < dgvDesignS.Rows.Count; i++)
                {
                    // The severity grid's flag column is looked up as checkYNDesignS, and this
                    // string has to match that grid's column name.
                    if (Convert.ToInt32(dgvDesignS.Rows[i].Cells["checkYNDesignS"].Value) == 1)
                        tempYN = "true";
                    else
                        tempYN = "false";
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Severity rows need effect, criteria and rating. A null rating cell is
                        // caught here as an empty string.
                        if (string.IsNullOrEmpty(Convert.ToString(dgvDesignS.Rows[i].Cells["EffectDesignS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignS.Rows[i].Cells["CriteriaDesignS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignS.Rows[i].Cells["RatingDesignS"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Two converted text cells, the flag string and the integer rating are
                        // passed to updateDesignSeverity in that order.
                        OleDbCommand dbCommandupdatedesignS = con.updateDesignSeverity(ReplaceSingleQuotes_Underscore(dgvDesignS.Rows[i].Cells["EffectDesignS"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignS.Rows[i].Cells["CriteriaDesignS"].Value.ToString()), tempYN, Convert.ToInt32(dgvDesignS.Rows[i].Cells["RatingDesignS"].Value));
                        dbCommandupdatedesignS.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(dgvDesignS.Rows[i].Cells["EffectDesignS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignS.Rows[i].Cells["CriteriaDesignS"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignS.Rows[i].Cells["RatingDesignS"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        SqlCommand sqlCommandupdatedesignS = sqlcon.updateDesignSeverity(ReplaceSingleQuotes_Underscore(dgvDesignS.Rows[i].Cells["EffectDesignS"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignS.Rows[i].Cells["CriteriaDesignS"].Value.ToString()), tempYN, Convert.ToInt32(dgvDesignS.Rows[i].Cells["RatingDesignS"].Value));
                        sqlCommandupdatedesignS.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
                MessageBox.Show("Data updated successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (tcDesign.SelectedIndex == 1)//DESIGN OCCURRENCE
            {
                string tempYN = "";
                // Occurrence tab: same per-row pattern over dgvDesignO.
                for (int i = 0; i < dgvDesignO.Rows.Count; i++)
                {
                    if (Convert.ToInt32(dgvDesignO.Rows[i].Cells["CheckYNDesignO"].Value) == 1)
                        tempYN = "true";
                    else
                        tempYN = "false";
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Occurrence rows need likelihood of failure, the life and per-item
                        // criteria, and rating.
                        if (string.IsNullOrEmpty(Convert.ToString(dgvDesignO.Rows[i].Cells["Likelihood_of_FailureDesignO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignO.Rows[i].Cells["Criteria_LifeDesignO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignO.Rows[i].Cells["Criteria_Per_ItemDesignO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignO.Rows[i].Cells["RatingDesignO"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Three converted text cells, then the flag, then the rating; a
                        // non-numeric rating throws here after passing the blank check.
                        OleDbCommand dbCommandupdatedesignO = con.updateDesignOccurrence(ReplaceSingleQuotes_Underscore(dgvDesignO.Rows[i].Cells["Likelihood_of_FailureDesignO"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignO.Rows[i].Cells["Criteria_LifeDesignO"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignO.Rows[i].Cells["Criteria_Per_ItemDesignO"].Value.ToString()), tempYN, Convert.ToInt32(dgvDesignO.Rows[i].Cells["RatingDesignO"].Value));
                        dbCommandupdatedesignO.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(dgvDesignO.Rows[i].Cells["Likelihood_of_FailureDesignO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignO.Rows[i].Cells["Criteria_LifeDesignO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignO.Rows[i].Cells["Criteria_Per_ItemDesignO"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignO.Rows[i].Cells["RatingDesignO"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        SqlCommand sqlCommandupdatedesignO = sqlcon.updateDesignOccurrence(ReplaceSingleQuotes_Underscore(dgvDesignO.Rows[i].Cells["Likelihood_of_FailureDesignO"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignO.Rows[i].Cells["Criteria_LifeDesignO"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignO.Rows[i].Cells["Criteria_Per_ItemDesignO"].Value.ToString()), tempYN, Convert.ToInt32(dgvDesignO.Rows[i].Cells["RatingDesignO"].Value));
                        sqlCommandupdatedesignO.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
                MessageBox.Show("Data updated successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (tcDesign.SelectedIndex == 2)//DESIGN DETECTION
            {
                string tempYN = "";
                // Writes back the grid that BindDesignDetectionGrid fills, so values round-trip.
                // Text goes through the paired underscore/quote helpers and the flag through
                // "true"/"false".
                for (int i = 0; i < dgvDesignD.Rows.Count; i++)
                {
                    if (Convert.ToInt32(dgvDesignD.Rows[i].Cells["CheckYNDesignD"].Value) == 1)
                        tempYN = "true";
                    else
                        tempYN = "false";
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Rows written before a blank one stay saved, because each earlier row was
                        // already executed and its connection closed.
                        if (string.IsNullOrEmpty(Convert.ToString(dgvDesignD.Rows[i].Cells["DetectionDesignD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignD.Rows[i].Cells["CriteriaDesignD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignD.Rows[i].Cells["Likelihood_of_DetectionDesignD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignD.Rows[i].Cells["RatingDesignD"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Same argument order as the process detection save: detection, criteria,
                        // likelihood of detection, flag, rating.
                        OleDbCommand dbCommandupdatedesignD = con.updateDesignDetection(ReplaceSingleQuotes_Underscore(dgvDesignD.Rows[i].Cells["DetectionDesignD"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignD.Rows[i].Cells["CriteriaDesignD"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignD.Rows[i].Cells["Likelihood_of_DetectionDesignD"].Value.ToString()), tempYN, Convert.ToInt32(dgvDesignD.Rows[i].Cells["RatingDesignD"].Value));
                        dbCommandupdatedesignD.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(dgvDesignD.Rows[i].Cells["DetectionDesignD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignD.Rows[i].Cells["CriteriaDesignD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignD.Rows[i].Cells["Likelihood_of_DetectionDesignD"].Value)) || string.IsNullOrEmpty(Convert.ToString(dgvDesignD.Rows[i].Cells["RatingDesignD"].Value)))
                        {
                            MessageBox.Show("Details can not be blank", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        SqlCommand sqlCommandupdatedesignD = sqlcon.updateDesignDetection(ReplaceSingleQuotes_Underscore(dgvDesignD.Rows[i].Cells["DetectionDesignD"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignD.Rows[i].Cells["CriteriaDesignD"].Value.ToString()), ReplaceSingleQuotes_Underscore(dgvDesignD.Rows[i].Cells["Likelihood_of_DetectionDesignD"].Value.ToString()), tempYN, Convert.ToInt32(dgvDesignD.Rows[i].Cells["RatingDesignD"].Value));
                        sqlCommandupdatedesignD.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
                MessageBox.Show("Data updated successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Fills the user grid in two passes over readAdminUserDtls. The first pass only counts
        /// rows so that RowCount creates that many empty rows, and the second pass fills them by
        /// index. For example, 3 users give RowCount 3, and the second pass writes rows 0, 1 and 2.
        /// Each row's Tag holds the UserID as a string for dgvUserMgmt_SelectionChanged.
        /// </summary>
        private void BindUserGrid()
        {
            int noofrecords = 0;
            dgvUserMgmt.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                ArrayList useridList = new ArrayList();

                OleDbDataReader oledbReader = con.readAdminUserDtls();
                while (oledbReader.Read())
                {
                    // useridList only supplies the count for RowCount; its stored IDs are not read
                    // again.
                    useridList.Add(oledbReader["UserID"]);
                }
                oledbReader.Close();
                // The first reader is closed and disposed before the second query runs on the same
                // layer.
                oledbReader.Dispose();
                dgvUserMgmt.RowCount = useridList.Count;

                OleDbDataReader oledbReaderr = con.readAdminUserDtls();
                while (oledbReaderr.Read())
                {
                    // The Tag carries the key for the row; dgvUserMgmt_SelectionChanged converts
                    // it back with Convert.ToInt32.
                    dgvUserMgmt.Rows[noofrecords].Tag = oledbReaderr["UserID"].ToString();
                    // Only first name, last name, login and display name go into the grid; middle
                    // name, email, password and privilege are loaded per user on selection.
                    dgvUserMgmt.Rows[noofrecords].Cells["colFirstName"].Value = ReplaceUnderscore_SingleQuotes(oledbReaderr["FirstName"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colLastName"].Value = ReplaceUnderscore_SingleQuotes(oledbReaderr["LastName"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colLogin"].Value = ReplaceUnderscore_SingleQuotes(oledbReaderr["Login"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colDisplayName"].Value = ReplaceUnderscore_SingleQuotes(oledbReaderr["DisplayName"].ToString());
                    noofrecords++;
                }
                oledbReaderr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                ArrayList useridList = new ArrayList();

                // SQL Server path: the same count pass, RowCount sizing and fill pass through
                // sqlcon.
                SqlDataReader sqlReader = sqlcon.readAdminUserDtls();
                while (sqlReader.Read())
                {
                    useridList.Add(sqlReader["UserID"]);
                }
                sqlReader.Close();
                sqlReader.Dispose();
                dgvUserMgmt.RowCount = useridList.Count;

                SqlDataReader sqlReaderr = sqlcon.readAdminUserDtls();
                while (sqlReaderr.Read())
                {
                    dgvUserMgmt.Rows[noofrecords].Tag = sqlReaderr["UserID"].ToString();
                    dgvUserMgmt.Rows[noofrecords].Cells["colFirstName"].Value = ReplaceUnderscore_SingleQuotes(sqlReaderr["FirstName"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colLastName"].Value = ReplaceUnderscore_SingleQuotes(sqlReaderr["LastName"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colLogin"].Value = ReplaceUnderscore_SingleQuotes(sqlReaderr["Login"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colDisplayName"].Value = ReplaceUnderscore_SingleQuotes(sqlReaderr["DisplayName"].ToString());
                    noofrecords++;
                }
                sqlReaderr.Close();
                sqlcon.CloseConnection();
            }
        }

        /// <summary>
        /// Clears the user edit fields and returns the form to new-user state. The button reads
        /// Save, and the privilege combo goes to index 1, the index dgvUserMgmt_SelectionChanged
        /// uses for any non-Administrator value. revisited is reset to false.
        /// </summary>
        private void InitializeUserMgmtFields()
        {
            txtFirstName.Text = "";
            txtMiddleName.Text = "";
            txtLastName.Text = "";
            txtEmail.Text = "";
            txtLogin.Text = "";
            txtPassword.Text = "";
            txtConfirmPassword.Text = "";
            txtDisplayName.Text = "";
            // The search-field combo goes back to its first item, so btn_search_Click always finds
            // a SelectedItem after a reset.
            cmbSearchinUser.SelectedIndex = 0;
            cmbPriviledge.SelectedIndex = 1;
            btn_saveupdateuser.Text = "Save";
            btn_clearuser.Text = "Clear";
            revisited = false;
        }

        /// <summary>
        /// Swallows the apostrophe key so it cannot be typed into the email box. Email is read back
        /// in dgvUserMgmt_SelectionChanged without ReplaceUnderscore_SingleQuotes, unlike the name
        /// fields.
        /// </summary>
        private void txtEmail_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\'')
                e.Handled = true;
        }

        /// <summary>
        /// Same apostrophe block as txtEmail_KeyPress, for the login box, which is also loaded
        /// without ReplaceUnderscore_SingleQuotes.
        /// </summary>
        private void txtLogin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\'')
                e.Handled = true;
        }

        private void btnSearchinUser_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Searches users by the column picked in cmbSearchinUser and refills the grid with the
        /// same count-then-fill pattern as BindUserGrid. The grid is hidden when nothing matches.
        /// </summary>
        private void btn_search_Click(object sender, EventArgs e)
        {
            ArrayList useridList = new ArrayList();
            int noofrecords = 0;

            // The converted search text is wrapped in % on both sides, so typing ann sends "%ann%"
            // and an empty box sends "%%".
            string temp = "%" + ReplaceSingleQuotes_Underscore(txtSearchforUser.Text.ToString()) + "%";
            // Display labels that contain spaces are mapped to column names, for example "Last
            // Name" to "LastName". Any other item text is passed to searchUser unchanged as the
            // column name. A null SelectedItem would throw here.
            string searchin = cmbSearchinUser.SelectedItem.ToString();
            if (searchin == "First Name")
                searchin = "FirstName";
            else if (searchin == "Middle Name")
                searchin = "MiddleName";
            else if (searchin == "Last Name")
                searchin = "LastName";


            // Clearing first means the RowCount set below creates exactly one empty row per match,
            // starting at index 0.
            dgvUserMgmt.Rows.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {


                // searchUser runs twice with the same arguments: once to count matches and once to
                // fill the rows.
                OleDbDataReader oledbReader = con.searchUser(searchin, temp);
                while (oledbReader.Read())
                {
                    useridList.Add(oledbReader["UserID"].ToString());
                }
                oledbReader.Close();
                oledbReader.Dispose();
                // RowCount comes from the first pass, and the second pass fills rows by index.
                dgvUserMgmt.RowCount = useridList.Count;

                OleDbDataReader oledbReaderr = con.searchUser(searchin, temp);
                while (oledbReaderr.Read())
                {
                    dgvUserMgmt.Rows[noofrecords].Tag = oledbReaderr["UserID"].ToString();
                    dgvUserMgmt.Rows[noofrecords].Cells["colFirstName"].Value = ReplaceUnderscore_SingleQuotes(oledbReaderr["FirstName"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colLastName"].Value = ReplaceUnderscore_SingleQuotes(oledbReaderr["LastName"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colLogin"].Value = ReplaceUnderscore_SingleQuotes(oledbReaderr["Login"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colDisplayName"].Value = ReplaceUnderscore_SingleQuotes(oledbReaderr["DisplayName"].ToString());
                    noofrecords++;
                }
                oledbReaderr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {

                // SQL Server path: same two passes through sqlcon.searchUser.
                SqlDataReader sqlReader = sqlcon.searchUser(searchin, temp);
                while (sqlReader.Read())
                {
                    useridList.Add(sqlReader["UserID"].ToString());
                }
                sqlReader.Close();
                sqlReader.Dispose();
                dgvUserMgmt.RowCount = useridList.Count;

                SqlDataReader sqlReaderr = sqlcon.searchUser(searchin, temp);
                while (sqlReaderr.Read())
                {
                    dgvUserMgmt.Rows[noofrecords].Tag = sqlReaderr["UserID"].ToString();
                    dgvUserMgmt.Rows[noofrecords].Cells["colFirstName"].Value = ReplaceUnderscore_SingleQuotes(sqlReaderr["FirstName"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colLastName"].Value = ReplaceUnderscore_SingleQuotes(sqlReaderr["LastName"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colLogin"].Value = ReplaceUnderscore_SingleQuotes(sqlReaderr["Login"].ToString());
                    dgvUserMgmt.Rows[noofrecords].Cells["colDisplayName"].Value = ReplaceUnderscore_SingleQuotes(sqlReaderr["DisplayName"].ToString());
                    noofrecords++;
                }
                sqlReaderr.Close();
                sqlcon.CloseConnection();
            }
            // An empty result hides the grid and shows the message. A non-empty one clears any
            // earlier message and shows the grid again.
            dgvUserMgmt.Visible = true;
            lblErrorUser.Text = "";
            if (dgvUserMgmt.Rows.Count <= 0)
            {
                lblErrorUser.Text = "No users found.";
                dgvUserMgmt.Visible = false;
            }
        }

        /// <summary>
        /// Enter in the search box runs the same search as the button. Setting Handled stops the
        /// key from being processed further by the text box.
        /// </summary>
        private void txtSearchforUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                btn_search_Click(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Loads the selected user into the edit fields. CurrentRow is null while the grid is
        /// empty, so the early return means no lookup runs without a row.
        /// </summary>
        private void dgvUserMgmt_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvUserMgmt.CurrentRow == null)
                return;
            // The grid loaders set the Tag from UserID as a string, and Convert.ToInt32 parses it
            // back; for example, "12" becomes 12.
            int userkeyid = Convert.ToInt32(dgvUserMgmt.CurrentRow.Tag);
            // Both data layers give the user's row with the same columns.
            System.Data.IDataReader oledbReader = Properties.Settings.Default.Database == "SqlDB" ? (System.Data.IDataReader)sqlcon.readSpecificAdminUserDtls(userkeyid) : con.readSpecificAdminUserDtls(userkeyid);
            // Only the first record is used. If no user has that key, the fields keep their
            // previous values, but the close and Enabledisabled(false) below still run.
            if (oledbReader.Read())
            {
                txtFirstName.Text = ReplaceUnderscore_SingleQuotes(oledbReader["FirstName"].ToString());
                txtMiddleName.Text = ReplaceUnderscore_SingleQuotes(oledbReader["MiddleName"].ToString());
                txtLastName.Text = ReplaceUnderscore_SingleQuotes(oledbReader["LastName"].ToString());
                // Email and login are shown as stored, without ReplaceUnderscore_SingleQuotes. The
                // KeyPress handlers keep apostrophes out of those two boxes.
                txtEmail.Text = oledbReader["Email"].ToString();
                txtLogin.Text = oledbReader["Login"].ToString();
                txtPassword.Text = oledbReader["Password1"].ToString();
                // The confirm box gets the same value as the password box, so the two match right
                // after loading.
                txtConfirmPassword.Text = txtPassword.Text;
                txtDisplayName.Text = ReplaceUnderscore_SingleQuotes(oledbReader["DisplayName"].ToString());
                // Only the exact text "Administrator" selects index 0. Every other value selects
                // index 1, the same index InitializeUserMgmtFields uses.
                if (oledbReader["Priviledge"].ToString() == "Administrator")
                    cmbPriviledge.SelectedIndex = 0;
                else
                    cmbPriviledge.SelectedIndex = 1;
            }
            oledbReader.Close();
            oledbReader.Dispose();
            // Closes through the same layer the ternary above chose: any setting other than
            // "SqlDB" went to con.
            if (Properties.Settings.Default.Database == "SqlDB") sqlcon.CloseConnection(); else con.CloseConnection();
            // Runs after the fields are filled and the connection closed, whether or not a record
            // was found.
            Enabledisabled(false);
        }
    }
}

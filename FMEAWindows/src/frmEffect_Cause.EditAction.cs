/*
 * Edits one recommended action under a cause in the cause/action grid and saves it through either
 * an OLE DB helper (con) or a SQL Server helper (sqlcon), chosen each time by the Database
 * setting. The handler fills the dialog's lists, preloads cause and action values from the
 * database and the grid, shows the dialog until the recommended action is filled, writes the
 * update, rebinds the grid and restores the selection. Optional HTML mail then goes to the
 * assignee, or to the assignee and owners. It uses form fields such as itemprocess, function,
 * failuremode and Max_Severity that the rest of the class shares. Mail failures are logged and do
 * not undo the save.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Net.Mail;
namespace FMEAWindows
{
    public partial class frmEffect_Cause : Form
    {
        /// <summary>
        /// Opens the edit dialog for the selected action row, fills it from the grid and the
        /// database, saves the changes to whichever backend the Database setting names ("AccessDB"
        /// or "SqlDB"), and then may e-mail the assignee, or the assignee and owners, about the
        /// task. Any other Database value skips every database step in this method.
        /// </summary>
        private void tsbtnEditAction_Click(object sender, EventArgs e)
        {
            // The outer try covers loading, the dialog, the update and the grid refresh. Each mail
            // path has its own inner try, so a mail failure never reaches the outer catch, never
            // calls removemasterentry and never shows "Unable to save data."
            try
            {
                // A new dialog is built on every click, with IscloudLogin passed to its
                // constructor. The three action rating combos (cmbSeverity, cmbOccurance,
                // cmbDetection) are not filled in this method. Their items come from the dialog
                // itself, including the Items[0] entry that the save step treats as unrated.
                frmAdd_EditCauseAction frmACA = new frmAdd_EditCauseAction(IscloudLogin);
                frmACA.Text = "Edit Selected Action";
                // Every database step below tests the same setting again. A value other than the
                // two names leaves the person list and the cause rating lists as the dialog built
                // them.
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    // The responsible-person list always starts with the "- Select -" placeholder
                    // at index 0. The save step relies on this when it compares SelectedItem with
                    // Items[0] to decide that nobody is assigned.
                    OleDbDataReader reader = con.readCoreTeam(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()));
                    // Clearing first makes the list hold exactly the placeholder followed by the
                    // core-team names read below, whatever the dialog put there before.
                    frmACA.cmbRespPerson.Items.Clear();
                    frmACA.cmbRespPerson.Items.Add("- Select -");
                    while (reader.Read())
                    {
                        // Names are stored with quotes swapped by ReplaceSingleQuotes_Underscore
                        // and are shown here with the reverse call. On save, the selected name is
                        // swapped back before readUserID, so the displayed text and the lookup key
                        // stay in step.
                        frmACA.cmbRespPerson.Items.Add(ReplaceUnderscore_SingleQuotes(reader["DisplayName"].ToString()));
                    }
                    // The reader is closed before the helper connection. Every later read in this
                    // method repeats this close-reader-then-close-connection order before the next
                    // helper call.
                    reader.Close();
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL Server branch builds the same list shape as the Access branch, with
                    // the placeholder first and then one display name per core-team row, so the
                    // code below does not depend on the backend.
                    SqlDataReader reader = sqlcon.readCoreTeam(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()));
                    frmACA.cmbRespPerson.Items.Clear();
                    frmACA.cmbRespPerson.Items.Add("- Select -");
                    while (reader.Read())
                    {
                        frmACA.cmbRespPerson.Items.Add(ReplaceUnderscore_SingleQuotes(reader["DisplayName"].ToString()));
                    }
                    reader.Close();
                    sqlcon.CloseConnection();
                }
                // Only action rows can be edited. An action row has a null CauseDescription cell,
                // while a cause row carries the description. Selecting a cause row, or nothing,
                // falls through to the "Please select an Action" message.
                if (dgvCauseAction.SelectedRows.Count > 0 && dgvCauseAction.CurrentRow.Cells["CauseDescription"].Value == null)
                {
                    // The backend is tested again here because the row-selection test above is
                    // shared by both backends.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The fourth column of the FMEA record (index 3) holds the FMEA type. "D"
                        // loads the design rating scales and "P" loads the process scales. Any
                        // other value leaves both rating combos without items or the placeholder.
                        OleDbDataReader reader = con.readSelectedFMEADetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()));
                        // Each FMEA row read here clears and refills both combos. If more than one
                        // row came back, the type of the last row would decide which scales are
                        // offered.
                        while (reader.Read())
                        {
                            // GetValue(3) reads by position. A change to the column order of the
                            // FMEA query would change which value is tested here.
                            if (reader.GetValue(3).ToString() == "D")
                            {
                                // Design occurrence reads its value from the "Rank" column. The
                                // other three scales read "Rating", so a change to the column
                                // names has to be made per scale.
                                OleDbDataReader oc = con.readDesignOccurrence();
                                // The occurrence list is cleared before the placeholder is added.
                                // Repeated passes of the outer loop therefore never stack
                                // duplicate entries.
                                frmACA.cmbCOccurance.Items.Clear();
                                frmACA.cmbCOccurance.Items.Add("- Select -");
                                while (oc.Read())
                                {
                                    // Only scale rows whose checkYN text is exactly "true" are
                                    // offered. The comparison is case-sensitive, so "True" or "1"
                                    // would be left out.
                                    if (oc["checkYN"].ToString() == "true")
                                    {
                                        // Scale values are added as boxed ints, not strings. The
                                        // later Contains and SelectedItem calls for the cause
                                        // ratings pass int.Parse results, and those only match int
                                        // items.
                                        frmACA.cmbCOccurance.Items.Add(Convert.ToInt32(oc["Rank"]));
                                    }
                                }
                                // The occurrence reader is closed before the detection query is
                                // issued on the same helper.
                                oc.Close();
                                // Design detection uses the same checkYN filter as occurrence, but
                                // reads its value from the "Rating" column.
                                OleDbDataReader dec = con.readDesignDetection();
                                frmACA.cmbCDetection.Items.Clear();
                                frmACA.cmbCDetection.Items.Add("- Select -");
                                while (dec.Read())
                                {
                                    if (dec["checkYN"].ToString() == "true")
                                    {
                                        // For example, enabled design detection rows rated 1, 3
                                        // and 5 give the list "- Select -", 1, 3, 5 in reader
                                        // order.
                                        frmACA.cmbCDetection.Items.Add(Convert.ToInt32(dec["Rating"]));
                                    }
                                }
                                // Closing the detection reader ends the design branch. The outer
                                // FMEA reader is still open at this point and is closed after its
                                // loop.
                                dec.Close();
                            }
                            else if (reader.GetValue(3).ToString() == "P")
                            {
                                // Process occurrence reads "Rating", unlike design occurrence,
                                // which reads "Rank". Both lists start with the placeholder so
                                // that Items[0] means unrated.
                                OleDbDataReader orc = con.readProcessOccurrence();
                                frmACA.cmbCOccurance.Items.Clear();
                                frmACA.cmbCOccurance.Items.Add("- Select -");
                                while (orc.Read())
                                {
                                    if (orc["checkYN"].ToString() == "true")
                                    {
                                        // As in the design branch, the value is stored as an int
                                        // so that the int lookups done when the cause details load
                                        // can find it.
                                        frmACA.cmbCOccurance.Items.Add(Convert.ToInt32(orc["Rating"]));
                                    }
                                }
                                // The process occurrence reader is closed before process detection
                                // is queried.
                                orc.Close();
                                // Process detection fills cmbCDetection with the same placeholder
                                // and checkYN rules as every other scale list.
                                OleDbDataReader dtc = con.readProcessDetection();
                                frmACA.cmbCDetection.Items.Clear();
                                frmACA.cmbCDetection.Items.Add("- Select -");
                                while (dtc.Read())
                                {
                                    if (dtc["checkYN"].ToString() == "true")
                                    {
                                        frmACA.cmbCDetection.Items.Add(Convert.ToInt32(dtc["Rating"]));
                                    }
                                }
                                // Closing the process detection reader ends the process branch for
                                // this FMEA row.
                                dtc.Close();
                            }
                        }
                        // The FMEA reader is closed only after any nested scale readers have been
                        // opened and closed inside its loop.
                        reader.Close();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL Server path loads each reader into a DataTable first. This
                        // drains it before the nested scale queries are issued on the same
                        // connection object.
                        SqlDataReader reader = sqlcon.readSelectedFMEADetails(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()));
                        // Each DataTable here holds a full copy of its result set, so the loops
                        // below walk rows in memory instead of a live reader.
                        DataTable dt = new DataTable();
                        dt.Load(reader);
                        foreach (DataRow r in dt.Rows)
                        {
                            // Column index 3 is the same FMEA type position that the Access branch
                            // reads with GetValue(3).
                            if (r[3].ToString() == "D")
                            {
                                SqlDataReader oc = sqlcon.readDesignOccurrence();
                                DataTable dt1 = new DataTable();
                                // dt1 receives all design occurrence rows before the combo is
                                // cleared and refilled from them.
                                dt1.Load(oc);
                                frmACA.cmbCOccurance.Items.Clear();
                                frmACA.cmbCOccurance.Items.Add("- Select -");
                                foreach (DataRow l in dt1.Rows)
                                {
                                    if (l["checkYN"].ToString() == "true")
                                    {
                                        // The design "Rank" column is converted to int, matching
                                        // the Access branch, so both backends give the same item
                                        // types.
                                        frmACA.cmbCOccurance.Items.Add(Convert.ToInt32(l["Rank"]));
                                    }
                                }
                                // Close is called on the reader after its rows have been loaded
                                // into dt1.
                                oc.Close();
                                SqlDataReader dec = sqlcon.readDesignDetection();
                                DataTable dt2 = new DataTable();
                                // dt2 holds the design detection rows, which are filtered on
                                // checkYN just like occurrence.
                                dt2.Load(dec);
                                frmACA.cmbCDetection.Items.Clear();
                                frmACA.cmbCDetection.Items.Add("- Select -");
                                foreach (DataRow l in dt2.Rows)
                                {
                                    if (l["checkYN"].ToString() == "true")
                                    {
                                        // Detection values are added as ints read from the
                                        // "Rating" column.
                                        frmACA.cmbCDetection.Items.Add(Convert.ToInt32(l["Rating"]));
                                    }
                                }
                                dec.Close();
                            }
                            else if (r[3].ToString() == "P")
                            {
                                // The process branch reads occurrence from "Rating" into dt3,
                                // again following the Access path.
                                SqlDataReader orc = sqlcon.readProcessOccurrence();
                                DataTable dt3 = new DataTable();
                                dt3.Load(orc);
                                frmACA.cmbCOccurance.Items.Clear();
                                frmACA.cmbCOccurance.Items.Add("- Select -");
                                foreach (DataRow l in dt3.Rows)
                                {
                                    if (l["checkYN"].ToString() == "true")
                                    {
                                        // The enabled process occurrence values are added as ints
                                        // after the placeholder.
                                        frmACA.cmbCOccurance.Items.Add(Convert.ToInt32(l["Rating"]));
                                    }
                                }
                                orc.Close();
                                // dt4 holds process detection rows for the detection combo.
                                SqlDataReader dtc = sqlcon.readProcessDetection();
                                DataTable dt4 = new DataTable();
                                dt4.Load(dtc);
                                frmACA.cmbCDetection.Items.Clear();
                                frmACA.cmbCDetection.Items.Add("- Select -");
                                foreach (DataRow l in dt4.Rows)
                                {
                                    if (l["checkYN"].ToString() == "true")
                                    {
                                        frmACA.cmbCDetection.Items.Add(Convert.ToInt32(l["Rating"]));
                                    }
                                }
                                // The process detection reader is closed before the loop moves to
                                // the next FMEA row.
                                dtc.Close();
                            }
                        }
                        // The FMEA detail reader and the SQL connection are closed once both scale
                        // lists are filled.
                        reader.Close();
                        sqlcon.CloseConnection();
                    }
                    // ActionID and CauseID are filled from the row Tag below. Both later go
                    // through int.Parse, so an empty or non-numeric part of the Tag ends in the
                    // outer catch.
                    string ActionID = "";
                    string CauseID = "";
                    // selectedcause ends as the index of the parent cause row, and selectedrow
                    // keeps the index of the edited action row. Both are used after the grid is
                    // rebound.
                    int selectedcause = 0;
                    int selectedrow = 0;
                    // Action rows keep "ActionID_CauseID" in the row Tag. Splitting on '_' gives
                    // both keys, and the save call needs both.
                    if (dgvCauseAction.CurrentRow.Cells["CauseDescription"].Value != null)
                        ActionID = dgvCauseAction.CurrentRow.Tag.ToString();
                    else
                    {
                        // For example, a Tag of "12_5" gives ActionID "12" and CauseID "5". A Tag
                        // with no underscore makes id[1] throw, which is reported by the outer
                        // catch.
                        string[] id = dgvCauseAction.CurrentRow.Tag.ToString().Split('_');
                        ActionID = id[0].ToString();
                        CauseID = id[1].ToString();
                        // The current row index is the start point for the upward search for the
                        // parent cause.
                        selectedcause = dgvCauseAction.CurrentRow.Index;
                        // selectedrow is copied before the search changes selectedcause, so the
                        // edited row itself can be selected again after refresh.
                        selectedrow = selectedcause;
                        // i is declared outside the loop so that its final value, the parent row
                        // index or -1, is still available after the loop ends.
                        int i = 0;
                        // This walks upward from the action row to the nearest cause row, which is
                        // the row that has a CauseDescription. The refresh after saving uses that
                        // index to expand the cause again. If no cause row lies above, the loop
                        // ends with i at -1.
                        for (i = selectedcause; i >= 0; i--)
                        {
                            // For example, if the edited action is row 5 and row 3 is the nearest
                            // cause row, the loop tests rows 5, 4 and 3 and stops with i at 3.
                            if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                            {
                                // The break keeps i on the cause row found. Without it, the loop
                                // would always run down to -1.
                                break;
                            }
                        }
                        // selectedcause now names the parent cause row, which showAddedAction
                        // receives after the grid is rebound.
                        selectedcause = i;
                    }
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The cause fields are read with the ActionID as the key. They fill the
                        // read-only cause group of the dialog.
                        OleDbDataReader cdread = con.readCauseDetails(int.Parse(ActionID));
                        // Every row read overwrites the same dialog fields, so if the query
                        // returned several rows the last one would be shown.
                        while (cdread.Read())
                        {
                            // Cause text is shown with the underscore-to-quote swap that reverses
                            // how it was stored.
                            frmACA.txtCauseDesc.Text = ReplaceUnderscore_SingleQuotes(cdread["CauseDescription"].ToString());
                            // The prevention control text gets the same reverse swap as the
                            // description.
                            frmACA.txtPrevCtrl.Text = ReplaceUnderscore_SingleQuotes(cdread["PrevControl"].ToString());
                            // A stored rating of 0 means "not rated", so the placeholder at
                            // Items[0] is shown.
                            if (int.Parse(cdread["Occurance"].ToString()) == 0)
                                frmACA.cmbCOccurance.SelectedItem = frmACA.cmbCOccurance.Items[0];
                            else
                            {
                                // A stored rating that is no longer among the enabled scale values
                                // is added to the list anyway. The saved value stays visible
                                // instead of being silently changed. For example, if 7 was stored
                                // but only 1 to 6 are enabled, 7 is appended and selected.
                                if(frmACA.cmbCOccurance.Items.Contains(int.Parse(cdread["Occurance"].ToString())))
                                   frmACA.cmbCOccurance.SelectedItem = int.Parse(cdread["Occurance"].ToString());
                                else
                                {
                                    // The stored occurrence is added as an int, so Contains and
                                    // SelectedItem treat it like the scale items loaded earlier.
                                    frmACA.cmbCOccurance.Items.Add(int.Parse(cdread["Occurance"].ToString()));
                                    // Selecting the value that was just added makes the dialog
                                    // open showing the stored rating, not the placeholder.
                                    frmACA.cmbCOccurance.SelectedItem = int.Parse(cdread["Occurance"].ToString());
                                }
                            }
                            // The detection control text is swapped back from its stored form,
                            // like the other cause text fields.
                            frmACA.txtDetectCtrl.Text = ReplaceUnderscore_SingleQuotes(cdread["DetControl"].ToString());
                            // int.Parse throws on an empty or non-numeric Detection value, and the
                            // outer catch then reports "Unable to save data."
                            if (int.Parse(cdread["Detection"].ToString()) == 0)
                                frmACA.cmbCDetection.SelectedItem = frmACA.cmbCDetection.Items[0];
                            else
                            {
                                // Detection follows the same rule as occurrence: select the value
                                // if it is among the enabled ratings, otherwise add it first.
                                if (frmACA.cmbCDetection.Items.Contains(int.Parse(cdread["Detection"].ToString())))
                                   frmACA.cmbCDetection.SelectedItem = int.Parse(cdread["Detection"].ToString());
                                else
                                {
                                    // The out-of-scale detection value is appended after the
                                    // enabled values.
                                    frmACA.cmbCDetection.Items.Add(int.Parse(cdread["Detection"].ToString()));
                                    frmACA.cmbCDetection.SelectedItem = int.Parse(cdread["Detection"].ToString());
                                }
                            }
                        }
                        // The cause reader is closed and the connection released before the grid
                        // values are copied into the dialog.
                        cdread.Close();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL Server branch reads the same cause fields with the same ActionID
                        // key.
                        SqlDataReader cdread = sqlcon.readCauseDetails(int.Parse(ActionID));
                        while (cdread.Read())
                        {
                            frmACA.txtCauseDesc.Text = ReplaceUnderscore_SingleQuotes(cdread["CauseDescription"].ToString());
                            frmACA.txtPrevCtrl.Text = ReplaceUnderscore_SingleQuotes(cdread["PrevControl"].ToString());
                            // A stored 0 selects the placeholder, exactly as on the Access path.
                            if (int.Parse(cdread["Occurance"].ToString()) == 0)
                                frmACA.cmbCOccurance.SelectedItem = frmACA.cmbCOccurance.Items[0];
                            else
                            {
                                if (frmACA.cmbCOccurance.Items.Contains(int.Parse(cdread["Occurance"].ToString())))
                                   frmACA.cmbCOccurance.SelectedItem = int.Parse(cdread["Occurance"].ToString());
                                else
                                {
                                    // As on the Access path, a missing value is added as an int
                                    // and then selected.
                                    frmACA.cmbCOccurance.Items.Add(int.Parse(cdread["Occurance"].ToString()));
                                    frmACA.cmbCOccurance.SelectedItem = int.Parse(cdread["Occurance"].ToString());
                                }
                            }
                            frmACA.txtDetectCtrl.Text = ReplaceUnderscore_SingleQuotes(cdread["DetControl"].ToString());
                            // Detection on the SQL Server path also treats 0 as unrated and shows
                            // the placeholder.
                            if (int.Parse(cdread["Detection"].ToString()) == 0)
                                frmACA.cmbCDetection.SelectedItem = frmACA.cmbCDetection.Items[0];
                            else
                            {
                                if (frmACA.cmbCDetection.Items.Contains(int.Parse(cdread["Detection"].ToString())))
                                   frmACA.cmbCDetection.SelectedItem = int.Parse(cdread["Detection"].ToString());
                                else
                                {
                                    // An out-of-scale detection value is appended and selected so
                                    // the stored rating stays visible.
                                    frmACA.cmbCDetection.Items.Add(int.Parse(cdread["Detection"].ToString()));
                                    frmACA.cmbCDetection.SelectedItem = int.Parse(cdread["Detection"].ToString());
                                }
                            }
                        }
                        // The cause reader and the SQL connection are closed before the action
                        // fields are loaded from the grid.
                        cdread.Close();
                        sqlcon.CloseConnection();
                    }
                    // The cause part is shown but cannot be edited here. Only the action fields
                    // below are saved.
                    frmACA.gbCause.Enabled = false;
                    // Hiding the required-field star for the cause description matches the
                    // disabled cause group. The blank check after the dialog closes tests only
                    // txtRecAct.
                    frmACA.lblStarCauseDesc.Visible = false;
                    // The recommended action text comes from the grid cell, not the database. A
                    // null cell Value would throw here and end in the outer catch.
                    frmACA.txtRecAct.Text = dgvCauseAction.CurrentRow.Cells["RecAction"].Value.ToString();
                    // An empty RespPerson cell means nobody is assigned, so the placeholder is
                    // selected.
                    if (dgvCauseAction.CurrentRow.Cells["RespPerson"].Value.ToString() == "")
                        frmACA.cmbRespPerson.SelectedItem = frmACA.cmbRespPerson.Items[0];
                    else
                        frmACA.cmbRespPerson.SelectedItem = dgvCauseAction.CurrentRow.Cells["RespPerson"].Value.ToString();
                    // Setting SelectedItem to a name that is not in the list leaves Text empty. In
                    // that case the stored name is added and selected, so an assignee who has left
                    // the core team still shows up.
                    if (frmACA.cmbRespPerson.Text == string.Empty)
                    {
                        // The stored name is appended to the end of the list, after the current
                        // core-team names.
                        frmACA.cmbRespPerson.Items.Add(dgvCauseAction.CurrentRow.Cells["RespPerson"].Value.ToString());
                        // Selecting the name right after adding it makes Text non-empty and keeps
                        // the assignee when the dialog is saved.
                        frmACA.cmbRespPerson.SelectedItem = dgvCauseAction.CurrentRow.Cells["RespPerson"].Value.ToString();
                    }
                    // An empty grid cell means no date. The date text box is left blank, and on
                    // save that blank is what turns into the backend's placeholder date.
                    if (dgvCauseAction.CurrentRow.Cells["TargetDate"].Value.ToString() == "")
                        frmACA.txtTargetDate.Text = "";
                    else
                    {
                        // The grid value is parsed with Convert.ToDateTime, which uses the current
                        // culture. The cell text has to be in a format that culture accepts.
                        DateTime targetDt = Convert.ToDateTime(dgvCauseAction.CurrentRow.Cells["TargetDate"].Value.ToString());
                        // The date picker gets the parsed value because the save step reads the
                        // picker, not the text box, when a date is present.
                        frmACA.dtpTargetDate.Value = targetDt;
                        // The text box shows the short date in the current culture. Its being
                        // non-empty is what tells the save step that a date exists.
                        frmACA.txtTargetDate.Text = targetDt.ToShortDateString();
                    }
                    // The action-taken text is copied from the grid as it stands, with no quote
                    // swap.
                    frmACA.txtActionTaken.Text = dgvCauseAction.CurrentRow.Cells["ActionTaken"].Value.ToString();
                    // ActionDate follows the same blank-means-no-date rule as TargetDate.
                    if (dgvCauseAction.CurrentRow.Cells["ActionDate"].Value.ToString() == "")
                        frmACA.txtActionDate.Text = "";
                    else
                    {
                        // Convert.ToDateTime parses the cell text with the current culture, as it
                        // does for the target date.
                        DateTime actionDt = Convert.ToDateTime(dgvCauseAction.CurrentRow.Cells["ActionDate"].Value.ToString());
                        frmACA.dtpActionDate.Value = actionDt;
                        // The picker and the text box are set together so that the save step reads
                        // the same date the user saw.
                        frmACA.txtActionDate.Text = actionDt.ToShortDateString();
                    }
                    // The action ratings are compared as strings here. The cause ratings earlier
                    // were compared as ints. The same add-if-missing rule applies to both, so that
                    // stored values stay selected.
                    if (dgvCauseAction.CurrentRow.Cells["Severity"].Value.ToString() == "")
                        frmACA.cmbSeverity.SelectedItem = frmACA.cmbSeverity.Items[0];
                    else
                    {
                        // Contains compares the cell text as a string, and any value added below
                        // is also a string item.
                        if(frmACA.cmbSeverity.Items.Contains(dgvCauseAction.CurrentRow.Cells["Severity"].Value.ToString()))
                           frmACA.cmbSeverity.SelectedItem = dgvCauseAction.CurrentRow.Cells["Severity"].Value.ToString();
                        else
                        {
                            // An out-of-list severity is appended so that the stored value stays
                            // selectable.
                            frmACA.cmbSeverity.Items.Add(dgvCauseAction.CurrentRow.Cells["Severity"].Value.ToString());
                            frmACA.cmbSeverity.SelectedItem = dgvCauseAction.CurrentRow.Cells["Severity"].Value.ToString();
                        }
                     }
                     // An empty Occurance cell selects the placeholder, which the save step turns
                     // into 0.
                     if (dgvCauseAction.CurrentRow.Cells["Occurance"].Value.ToString() == "")
                         frmACA.cmbOccurance.SelectedItem = frmACA.cmbOccurance.Items[0];
                     else
                     {
                         // Occurrence uses the same string test and add-if-missing rule as
                         // severity.
                         if(frmACA.cmbOccurance.Items.Contains(dgvCauseAction.CurrentRow.Cells["Occurance"].Value.ToString()))
                            frmACA.cmbOccurance.SelectedItem = dgvCauseAction.CurrentRow.Cells["Occurance"].Value.ToString();
                         else
                         {
                            // The missing occurrence value is appended as a string and then
                            // selected.
                            frmACA.cmbOccurance.Items.Add(dgvCauseAction.CurrentRow.Cells["Occurance"].Value.ToString());
                            frmACA.cmbOccurance.SelectedItem = dgvCauseAction.CurrentRow.Cells["Occurance"].Value.ToString();
                         }
                     }
                     // An empty Detection cell selects the placeholder, which the save step treats
                     // as unrated.
                     if (dgvCauseAction.CurrentRow.Cells["Detection"].Value.ToString() == "")
                         frmACA.cmbDetection.SelectedItem = frmACA.cmbDetection.Items[0];
                     else
                     {
                        // Detection uses the same string test and add-if-missing rule as the other
                        // two action ratings.
                        if(frmACA.cmbDetection.Items.Contains(dgvCauseAction.CurrentRow.Cells["Detection"].Value.ToString()))
                            frmACA.cmbDetection.SelectedItem = dgvCauseAction.CurrentRow.Cells["Detection"].Value.ToString();
                         else
                         {
                             // The missing detection value is appended as a string and then
                             // selected.
                             frmACA.cmbDetection.Items.Add(dgvCauseAction.CurrentRow.Cells["Detection"].Value.ToString());
                             frmACA.cmbDetection.SelectedItem = dgvCauseAction.CurrentRow.Cells["Detection"].Value.ToString();
                         }
                     } 
                     // Any Status value other than "Active" or "Complete" leaves both radio
                     // buttons as the dialog set them.
                     if (dgvCauseAction.CurrentRow.Cells["Status"].Value.ToString() == "Active")
                         frmACA.rdbtnActive.Checked = true;
                     else if (dgvCauseAction.CurrentRow.Cells["Status"].Value.ToString() == "Complete")
                         frmACA.rdbtnComplete.Checked = true;
                     // The dialog is shown again until Recommended Action is not blank. Cancel, or
                     // any result other than OK, returns without saving anything.
                     while (true)
                     {
                        // The same dialog instance is shown again after a failed check, so the
                        // values the user entered are still there on the next pass.
                        if (frmACA.ShowDialog() != DialogResult.OK)
                            return;
                        // Only the recommended action text is required. Any non-empty text, spaces
                        // included, passes this check.
                        if (frmACA.txtRecAct.Text != "")
                            break;
                        else
                            MessageBox.Show("Fields marked * should not be blank...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                     }
                     // FMID and FmeaID are two separate settings. Both are passed to the update as
                     // integer keys.
                     string fm_Id = FMEAWindows.Properties.Settings.Default.FMID.ToString();
                     // Free text goes through ReplaceSingleQuotes_Underscore before it is stored.
                     // The load path applies ReplaceUnderscore_SingleQuotes, so the two calls must
                     // stay paired.
                     string recaction = ReplaceSingleQuotes_Underscore(frmACA.txtRecAct.Text.ToString());
                     // respPerson holds the user ID passed to the update. The placeholder keeps it
                     // at 0.
                     int respPerson = 0;
                     // This is a reference comparison with the placeholder item. The placeholder
                     // means that nobody is assigned, which is stored as user ID 0.
                     if (frmACA.cmbRespPerson.SelectedItem == frmACA.cmbRespPerson.Items[0])
                         respPerson = 0;
                     else
                     {
                         // readUserID receives the selected display name with its quotes swapped
                         // back to the stored underscore form.
                         if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                         {
                             respPerson = con.readUserID(ReplaceSingleQuotes_Underscore(frmACA.cmbRespPerson.SelectedItem.ToString()));
                             // The connection is released after the single ID lookup.
                             con.CloseConnection();
                         }
                         else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                         {
                             // The SQL Server branch does the same name-to-ID lookup and then
                             // closes its connection.
                             respPerson = sqlcon.readUserID(ReplaceSingleQuotes_Underscore(frmACA.cmbRespPerson.SelectedItem.ToString()));
                             sqlcon.CloseConnection();
                         }
                     }
                     // tdate and acdate are kept as strings here. Access receives them as they
                     // are, and the SQL Server path converts them to DateTime.
                     string tdate = "";
                     string acdate = "";
                    
                     // A blank date is stored as a placeholder date instead of null. Access uses
                     // 1001/01/01. SQL Server uses 1753/01/01, the earliest value its datetime
                     // type accepts. Code that reads these columns has to treat these dates as "no
                     // date".
                     if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                     {
                         // The text box decides whether a date exists. The picker always holds
                         // some value, so the picker alone could not show a blank date.
                         if (frmACA.txtTargetDate.Text == "")
                             tdate = "1001/01/01";
                         else
                             tdate = frmACA.dtpTargetDate.Value.ToShortDateString();

                         // The action date follows the same blank-text rule, with the Access
                         // placeholder string when blank.
                         if (frmACA.txtActionDate.Text == "")
                             acdate = "1001/01/01";
                         else
                             acdate = frmACA.dtpActionDate.Value.ToShortDateString();
                     }

                     else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                     {
                         // The SQL Server branch uses its own placeholder string for a blank
                         // target date.
                         if (frmACA.txtTargetDate.Text == "")
                             tdate = "1753/01/01";
                         else
                             tdate = frmACA.dtpTargetDate.Value.ToShortDateString();
                         // A blank action date on SQL Server also gets that backend's placeholder
                         // string.
                         if (frmACA.txtActionDate.Text == "")
                             acdate = "1753/01/01";
                         else
                             acdate = frmACA.dtpActionDate.Value.ToShortDateString();
                     }

                     // Action-taken text gets the quote-to-underscore swap before saving, like the
                     // recommended action.
                     string Actiontaken = ReplaceSingleQuotes_Underscore(frmACA.txtActionTaken.Text.ToString());
                    
                     // Severity defaults to 0 and keeps it when the placeholder is selected.
                     int severity = 0;
                     // For each rating, the placeholder saves as 0. Any other item must parse as
                     // an int, or the outer catch reports "Unable to save data."
                     if (frmACA.cmbSeverity.SelectedItem == frmACA.cmbSeverity.Items[0])
                         severity = 0;
                     else
                         severity = int.Parse(frmACA.cmbSeverity.SelectedItem.ToString());
                     
                     // Occurrence follows the same placeholder-is-0 rule as severity.
                     int occurance = 0;
                     if (frmACA.cmbOccurance.SelectedItem == frmACA.cmbOccurance.Items[0])
                         occurance = 0;
                     else
                         occurance = int.Parse(frmACA.cmbOccurance.SelectedItem.ToString());
                     
                     // Detection follows the same placeholder-is-0 rule.
                     int detection = 0;
                     if (frmACA.cmbDetection.SelectedItem == frmACA.cmbDetection.Items[0])
                         detection = 0;
                     else
                         detection = int.Parse(frmACA.cmbDetection.SelectedItem.ToString());
                     
                     // The revised RPN is severity × occurrence × detection. For example, 8 × 3 ×
                     // 4 = 96. If any of the three is unrated (0), the RPN is 0.
                     int actionRpn = severity * occurance * detection;
                     // Status is stored as 1 for Active and 0 for Complete. When neither radio
                     // button is checked, it defaults to Active.
                     int status = 1;
                     // Complete is tested first. If it is not checked, the Active test only sets
                     // the value status already holds.
                     if (frmACA.rdbtnComplete.Checked)
                         status = 0;
                     else if (frmACA.rdbtnActive.Checked)
                         status = 1;
                     // The update call takes the keys in the order CauseID, ActionID, FmeaID and
                     // then FMID, after the action values and the computed RPN.
                     if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                     {
                         // Access receives the dates as strings. The SQL Server branch converts
                         // the same strings back to DateTime with the current culture.
                         OleDbCommand Ccmd = con.updateActionDtls(recaction, respPerson, tdate, Actiontaken, acdate, severity, occurance, detection, actionRpn, status, int.Parse(CauseID), int.Parse(ActionID), int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), int.Parse(fm_Id));
                         // The affected row count is not checked, so an update that matches no row
                         // raises no error here.
                         Ccmd.ExecuteNonQuery();
                         con.CloseConnection();
                     }
                     else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                     {
                         // Convert.ToDateTime parses both the placeholder strings and the
                         // culture-formatted picker dates. It throws if the current culture cannot
                         // read the string, and the outer catch then reports the failure.
                         SqlCommand Ccmd = sqlcon.updateActionDtls(recaction, respPerson, Convert.ToDateTime(tdate), Actiontaken, Convert.ToDateTime(acdate), severity, occurance, detection, actionRpn, status, int.Parse(CauseID), int.Parse(ActionID), int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), int.Parse(fm_Id));
                         Ccmd.ExecuteNonQuery();
                         sqlcon.CloseConnection();
                     }
                     // The grid is rebound after saving. Then the edited cause is expanded and the
                     // cursor is put back on the edited row. This assumes the refreshed grid still
                     // has a row at selectedrow.
                     CauseBindData();
                     // showAddedAction receives the parent cause index found by the upward search,
                     // so the edited cause's actions are shown again.
                     showAddedAction(selectedcause);
                     // The selection that rebinding restored is cleared before the edited row is
                     // made current.
                     dgvCauseAction.CurrentRow.Selected = false;
                     dgvCauseAction.ClearSelection();
                     // Setting CurrentCell to the first cell of selectedrow moves the cursor back
                     // to the edited action row. An index past the end of the rebound grid throws
                     // into the outer catch.
                     dgvCauseAction.CurrentCell = dgvCauseAction.Rows[selectedrow].Cells[0];
                     // The wait cursor is reset at the end of the method, in the mail catch
                     // blocks, in the early returns for missing mail settings, and in the outer
                     // catch.
                     this.Cursor = Cursors.WaitCursor;
                     // Mail is sent only when a real person is assigned and the dialog's chkflag
                     // is set. frmACA.action then decides between the new-task mail and the
                     // completed-task mail.
                     if (frmACA.cmbRespPerson.SelectedIndex > 0)
                     {
                         // chkflag and action are fields of the dialog, set by the dialog. Neither
                         // is assigned anywhere in this method.
                         if (frmACA.chkflag)
                         {
                             // "Active" leads to the single new-task mail to the assignee, and
                             // "Complete" leads to the completion mail further down.
                             if (frmACA.action == "Active")
                             {
                                 // This inner try keeps mail errors apart from save errors, so a
                                 // saved action is never reported as unsaved because a mail
                                 // failed.
                                 try
                                 {
                                     // Every mail setting starts empty or 0, so an empty
                                     // configuration result reaches the missing-configuration
                                     // check below.
                                     string host = "";
                                     int port = 0;
                                     string fromMailID = "";
                                     string password = "";
                                     string body = "";
                                     // The subject is set here and then set to the same text again
                                     // just before sending.
                                     string Subject = "A new task has been assigned to you";
                                     string toMailID = "";
                                     string SSL = "";
                                     // The SMTP settings come from a single configuration row. If
                                     // several rows come back, the last one wins.
                                     if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                     {
                                         // Each row read overwrites host, port, sender, password
                                         // and SSL, so the values from the last row are used.
                                         OleDbDataReader smtpreader = con.read_SMTPDtls();
                                         while (smtpreader.Read())
                                         {
                                             host = smtpreader["fldHost"].ToString();
                                             // Convert.ToInt32 throws if fldPort is empty or not
                                             // numeric. The mail catch block reports that and
                                             // writes it to the log.
                                             port = Convert.ToInt32(smtpreader["fldPort"].ToString());
                                             // fldFromMail serves as both the sender address and
                                             // the SMTP user name.
                                             fromMailID = smtpreader["fldFromMail"].ToString();
                                             password = smtpreader["fldpassword"].ToString();
                                             // SSL is kept as text and later compared with "True".
                                             SSL = smtpreader["fldSSL"].ToString();
                                         }
                                     }
                                     else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                     {
                                        // The SQL Server branch reads the same five SMTP columns,
                                        // again keeping the last row.
                                        SqlDataReader smtpreader = sqlcon.read_SMTPDtls();
                                         while (smtpreader.Read())
                                         {
                                             host = smtpreader["fldHost"].ToString();
                                             port = Convert.ToInt32(smtpreader["fldPort"].ToString());
                                             fromMailID = smtpreader["fldFromMail"].ToString();
                                             password = smtpreader["fldpassword"].ToString();
                                             SSL = smtpreader["fldSSL"].ToString();
                                         }
                                         // The SMTP reader is closed before the assignee lookup
                                         // uses the same helper.
                                         smtpreader.Close();
                                     }
                                     
                                    
                                     // Mail is skipped only when both host and sender are empty.
                                     // The action was already saved above, so the return leaves
                                     // the data in place and only tells the user.
                                     if (host == string.Empty && fromMailID == string.Empty)
                                     {
                                        // Returning here skips the cursor reset at the end of the
                                        // method, so the cursor is reset just before the return.
                                        MessageBox.Show("You have chosen to send the email for the action.\r\nThe e-mail configuration has not been provided, if you want to send the email, please provide the neccessary details in 'Admin-> Email Configuration' menu.\r\nThis does not stop from saving the data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                         this.Cursor = Cursors.Default;
                                         return;
                                     }
                                     // userID is the assignee's ID, looked up again from the
                                     // dialog's respperson name.
                                     int userID = 0;
                                     if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                     {
                                         // The assignee is looked up by the name held in the
                                         // dialog's respperson field. If several rows come back,
                                         // the last Email value is used as the recipient.
                                         userID = con.readUserID(ReplaceSingleQuotes_Underscore(frmACA.respperson));
                                         // The assignee's user details row supplies the Email
                                         // value used as the recipient.
                                         OleDbDataReader mailreader = con.readSpecificAdminUserDtls(userID);
                                         while (mailreader.Read())
                                             toMailID = mailreader["Email"].ToString();
                                         // If no Email row is found, toMailID stays empty and
                                         // building the MailMessage fails inside the mail try.
                                         mailreader.Close();

                                     }
                                     else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                     {
                                         // The SQL Server branch makes the same assignee lookup
                                         // through sqlcon.
                                         userID = sqlcon.readUserID(ReplaceSingleQuotes_Underscore(frmACA.respperson));
                                         SqlDataReader mailreader = sqlcon.readSpecificAdminUserDtls(userID);
                                         while (mailreader.Read())
                                             toMailID = mailreader["Email"].ToString();
                                         // The mail reader is closed before the FMEA details are
                                         // read.
                                         mailreader.Close();
                                     }
                                     // These four strings fill the FMEA summary table in the mail
                                     // body.
                                     string FmeaNo = "";
                                     string FmeaTypeAuto = "";
                                     string FmeaDesc = "";
                                     string FMEW = "";
                                     if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                     {
                                         // The FmeaID setting is converted with Convert.ToInt32
                                         // here. The save path used int.Parse on its ToString
                                         // form.
                                         OleDbDataReader fDetails = con.readSelectedFMEADetails(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                                         // Only the first FMEA row is read. With no row, the
                                         // summary table shows empty cells.
                                         if (fDetails.Read())
                                         {
                                             // FmeaNo, FmeaType and FmeaDescription are read by
                                             // column name here. The scale loading above read the
                                             // type by position.
                                             FmeaNo = fDetails["FmeaNo"].ToString();
                                             FmeaTypeAuto = fDetails["FmeaType"].ToString();
                                             // Any FmeaType other than "P" is labelled "Design
                                             // FMEA".
                                             if (FmeaTypeAuto == "P")
                                                 FMEW = "Process FMEA";
                                             else
                                                 FMEW = "Design FMEA";
                                             // The description is put into the mail as it is
                                             // stored, without the underscore-to-quote swap used
                                             // in the dialog.
                                             FmeaDesc = fDetails["FmeaDescription"].ToString();
                                         }
                                         // The FMEA detail reader is closed before the body is
                                         // built.
                                         fDetails.Close();
                                     }
                                     else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                     {
                                         // The SQL Server branch fills the same summary fields
                                         // from the first FMEA row.
                                         SqlDataReader fDetails = sqlcon.readSelectedFMEADetails(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                                         if (fDetails.Read())
                                         {
                                             FmeaNo = fDetails["FmeaNo"].ToString();
                                             FmeaTypeAuto = fDetails["FmeaType"].ToString();
                                             if (FmeaTypeAuto == "P")
                                                 FMEW = "Process FMEA";
                                             else
                                                 FMEW = "Design FMEA";
                                             // As on the Access path, the description is used
                                             // exactly as read.
                                             FmeaDesc = fDetails["FmeaDescription"].ToString();
                                         }
                                         fDetails.Close();
                                     }
                                     // The body is built in order: heading, FMEA summary, item or
                                     // process table, cause table, logo, version footer and note.
                                     body = "<font face='verdana' color='#000000'><b>A new task has been assigned to you. The details are as follows:</b></font><br><br>";
                                     // The summary table holds the label from FMEW, the FMEA
                                     // number and the description.
                                     body = body + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr class='bor'> <td width='30%'> FMEA Type </td> <td width='70%'>" + FMEW + "</td> </tr><tr> <td width='30%'> FMEA No.</td> <td width='70%'>" + FmeaNo + "</td> </tr> <tr> <td width='30%'> FMEA Description </td> <td width='70%'>" + FmeaDesc + "</td> </tr> </table><br>";
                                     // Process FMEAs label the first row "Process" and all others
                                     // label it "Item". The remaining rows use the form's
                                     // itemprocess, function, requirement, failuremode and
                                     // Max_Severity values.
                                     if (FmeaTypeAuto == "P")
                                        body = body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Process </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                     else
                                        body = body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Item </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                     // Blank cause fields and "- Select -" ratings become "NA" in
                                     // the dialog's own fields. The RPN test below depends on that
                                     // text. It runs before the rpn line so that an unrated field
                                     // already reads "NA".
                                     if (frmACA.causedes == "")
                                         frmACA.causedes = "NA";
                                     // A blank prevention control shows as "NA" in the cause
                                     // table.
                                     if (frmACA.causeprevention == "")
                                         frmACA.causeprevention = "NA";
                                     // A blank detection control shows as "NA".
                                     if (frmACA.causecontrol == "")
                                         frmACA.causecontrol = "NA";
                                     // causeocc holds combo text. The placeholder text becomes
                                     // "NA", and any other text is expected to be a number for the
                                     // RPN product.
                                     if (frmACA.causeocc == "- Select -")
                                         frmACA.causeocc = "NA";
                                     // causedetection gets the same placeholder-to-"NA" swap as
                                     // occurrence.
                                     if (frmACA.causedetection == "- Select -")
                                         frmACA.causedetection = "NA";
                                     // The cause RPN is occurrence × detection × highest severity,
                                     // for example 4 × 5 × 9 = 180. It is "NA" when any factor is
                                     // missing. Convert.ToInt32 throws if a value is neither "NA"
                                     // nor numeric.
                                     if (frmACA.causeocc == "NA" || frmACA.causedetection == "NA" || Max_Severity == "")
                                         rpn = "NA";
                                     else
                                       rpn = Convert.ToString(Convert.ToInt32(frmACA.causeocc) * Convert.ToInt32(frmACA.causedetection) * Convert.ToInt32(Max_Severity));
                                     // A blank target date shows as "NA" in the cause table.
                                     if (frmACA.targetdate == "")
                                         frmACA.targetdate = "NA";
                                     // The logo is attached from the application folder and tagged
                                     // with a content ID. The body refers to it through "cid:"
                                     // plus that same ID, so the two strings must match.
                                     MailMessage Mail = new MailMessage(fromMailID, toMailID);

                                     // this is to add the attachment
                                     Attachment inline = new Attachment(AppDomain.CurrentDomain.BaseDirectory + "\\FMEA_Logo.png");
                                     // The logo is read from the application base directory. If
                                     // the file is missing, the Attachment constructor throws and
                                     // the mail catch reports it.
                                     Mail.Attachments.Add(inline);

                                     // this is the content id, which is used in IMG tag
                                     string contentID = "test@host";
                                     // This ID has to match the cid reference added to the body
                                     // below.
                                     inline.ContentId = contentID;

                                     // The cause table uses the dialog's own fields (causedes,
                                     // causeprevention, causeocc, causecontrol, causedetection,
                                     // reccaction, targetdate), not the values read from the grid
                                     // earlier.
                                     body = body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Cause Description </td> <td width='70%'>" + frmACA.causedes + "</td> </tr> <tr> <td width='30%'>Controls Prevention</td> <td width='70%'>" + frmACA.causeprevention + "</td> </tr> <tr> <td width='30%'>Occurrence </td> <td width='70%'>" + frmACA.causeocc + "</td> </tr> <tr> <td width='30%'>Controls Detection </td> <td width='70%'>" + frmACA.causecontrol + "</td> </tr> <tr> <td width='30%'>Detection </td> <td width='70%'>" + frmACA.causedetection + "</td> </tr> <tr> <td width='30%'>RPN </td> <td width='70%'>" + rpn + "</td> </tr> <tr> <td width='30%'>Recommended Action </td> <td width='70%'>" + frmACA.reccaction + "</td> </tr> <tr> <td width='30%'>" + "Target Date " + "</td> <td width='70%'>" + frmACA.targetdate + "</td> </tr> </table>" + "<br>";

                                     //set the content for IMG tag
                                     body = body + "<img <img src=\"cid:" + contentID + "\"><br>";
                                     // The mail footer shows the running assembly version.
                                     body = body + "<font face='verdana' color='#000000'><b>FMEA (ver: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")</b></font><br><br>";
                                     // The closing note is added last, after the version line.
                                     body += "<font face='verdana' color='#000000' size='1'>(Note: This is an automatically generated electronic mail from FMEA Executive software. Do not reply to this e-mail in any case.)</font>";
                                     Subject = "A new task has been assigned to you";
                                     // Subject and body are set on the message after the
                                     // attachment, and IsBodyHtml makes clients render the tables
                                     // and the inline image.
                                     Mail.Subject = Subject;
                                     Mail.Body = body;
                                     Mail.IsBodyHtml = true;

                                     // A new SmtpClient is created for each mail, with host, port,
                                     // credentials and SSL taken from the configuration row read
                                     // above.
                                     SmtpClient Smtp = new SmtpClient();
                                     // host is already a string, so ToString leaves the value
                                     // unchanged.
                                     Smtp.Host = host.ToString();
                                     // A port of -1 leaves the SmtpClient default port in place.
                                     if (port != -1)
                                         Smtp.Port = port;
                                     // The credential uses the sender address as the user name and
                                     // the stored password, and turning off UseDefaultCredentials
                                     // makes the client send them.
                                     NetworkCredential Credential = new NetworkCredential();
                                     Credential.UserName = fromMailID.ToString();
                                     Credential.Password = password.ToString();
                                     Smtp.UseDefaultCredentials = false;
                                     Smtp.Credentials = Credential;
                                     // SSL is switched on only when the stored text is exactly
                                     // "True", which matches Boolean.ToString output.
                                     if (SSL == "True")
                                     Smtp.EnableSsl = true;
                                     // Send runs on the UI thread and blocks until the server
                                     // accepts the message or an exception is thrown.
                                     Smtp.Send(Mail);
                                 }
                                 catch (Exception ex)
                                 {
                                     // The cursor is reset before the message box, so the user
                                     // does not see a wait cursor over the error.
                                     this.Cursor = Cursors.Default;
                                     // Only the exception message is shown, without the "Unable to
                                     // save data." text, since the action has already been saved.
                                     MessageBox.Show(ex.Message);
                                     // The log file sits in the application base directory, next
                                     // to the logo.
                                     string fmFile = AppDomain.CurrentDomain.BaseDirectory + "Emaillog.txt";
                                     // mfileStream is opened in one of two modes, depending on
                                     // whether the log file already exists.
                                     FileStream mfileStream;
                                     if (System.IO.File.Exists(fmFile))
                                     {
                                         // The file is opened in Append mode if it exists and
                                         // created otherwise, so earlier log lines are kept.
                                         mfileStream = new FileStream(fmFile, FileMode.Append);
                                     }
                                     else
                                     {
                                         mfileStream = new FileStream(fmFile, FileMode.Create);
                                     }
                                     // The writer wraps the file stream and writes one line per
                                     // failure.
                                     StreamWriter mstreamWrite = new StreamWriter(mfileStream);
                                     // Each log line is the local time in the current culture, a
                                     // tab and the exception message.
                                     mstreamWrite.WriteLine(DateTime.Now.ToString() + "\t" + ex.Message);
                                     // The writer is flushed before the stream is closed, so the
                                     // buffered line reaches the file.
                                     mstreamWrite.Flush();
                                     mfileStream.Flush();
                                     mfileStream.Close();
                                 }
                             }
                             // This is a separate if, not else-if, but an action value can match
                             // only one of the two strings.
                             if (frmACA.action == "Complete")
                             {
                                 // The completion mail has its own inner try, with the same
                                 // reporting and logging as the new-task mail.
                                 try
                                 {
                                     string host = "";
                                     int port = 0;
                                     string fromMailID = "";
                                     string password = "";
                                     string body = "";
                                     // Subject starts empty and is set for each recipient inside
                                     // the send loop.
                                     string Subject = "";
                                     string toMailID = "";
                                     string SSL = "";
                                     if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                     {
                                         // The completion path reads the same SMTP configuration,
                                         // again keeping the last row's values.
                                         OleDbDataReader smtpreader = con.read_SMTPDtls();
                                         while (smtpreader.Read())
                                         {
                                             host = smtpreader["fldHost"].ToString();
                                             // A non-numeric fldPort throws here, and the inner
                                             // catch shows and logs it.
                                             port = Convert.ToInt32(smtpreader["fldPort"].ToString());
                                             fromMailID = smtpreader["fldFromMail"].ToString();
                                             password = smtpreader["fldpassword"].ToString();
                                             SSL = smtpreader["fldSSL"].ToString();
                                         }
                                         // The SMTP reader is closed before the FMEA record is
                                         // read.
                                         smtpreader.Close();
                                     }
                                     else if(FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                     {
                                         // The SQL Server branch reads the SMTP settings the same
                                         // way.
                                         SqlDataReader smtpreader = sqlcon.read_SMTPDtls();
                                         while (smtpreader.Read())
                                         {
                                             host = smtpreader["fldHost"].ToString();
                                             port = Convert.ToInt32(smtpreader["fldPort"].ToString());
                                             fromMailID = smtpreader["fldFromMail"].ToString();
                                             password = smtpreader["fldpassword"].ToString();
                                             SSL = smtpreader["fldSSL"].ToString();
                                         }
                                         // The SMTP reader is closed before the FMEA details are
                                         // read.
                                         smtpreader.Close();
                                     }
                                     
                                    
                                     // As in the new-task path, mail is skipped only when both
                                     // host and sender address are empty.
                                     if (host == string.Empty && fromMailID == string.Empty)
                                     {
                                         MessageBox.Show("You have chosen to send the email for the action.\r\nThe e-mail configuration has not been provided, if you want to send the email, please provide the neccessary details in 'Admin-> Email Configuration' menu.\r\nThis does not stop from saving the data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                         // The cursor is reset here because the return skips the
                                         // reset at the end of the method.
                                         this.Cursor = Cursors.Default;
                                         return;
                                     }
                                     // FmeaNo is filled here and then read again for each
                                     // recipient inside the send loop.
                                     string FmeaNo = "";
                                     // FmeaID is read from the FMEA record itself and used to load
                                     // the core team for the owner lookup.
                                     int FmeaID = 0;
                                     // Only FmeaNo and the record's own FmeaID are taken here. The
                                     // type and description are read again per recipient.
                                     if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                     {
                                         OleDbDataReader fDetails = con.readSelectedFMEADetails(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                                         if (fDetails.Read())
                                         {
                                             FmeaNo = fDetails["FmeaNo"].ToString();
                                             // The record's FmeaID is converted with
                                             // Convert.ToInt32 and then keys the core-team query
                                             // for owners.
                                             FmeaID = Convert.ToInt32(fDetails["FmeaID"].ToString());
                                         }
                                         // The FMEA detail reader is closed before the recipient
                                         // lists are built.
                                         fDetails.Close();
                                     }
                                     else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                     {
                                         // The SQL Server branch reads the same two FMEA fields
                                         // from the first row.
                                         SqlDataReader fDetails = sqlcon.readSelectedFMEADetails(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                                         if (fDetails.Read())
                                         {
                                             FmeaNo = fDetails["FmeaNo"].ToString();
                                             FmeaID = Convert.ToInt32(fDetails["FmeaID"].ToString());
                                         }
                                         fDetails.Close();
                                     }
                                     // MailList holds the addresses to notify. Index 0 is the
                                     // assignee's address, since it is added first. MailArray
                                     // holds the user IDs of core-team members whose Role is "O".
                                     ArrayList MailList = new ArrayList();
                                     // MailArray holds the UserID values as strings and converts
                                     // each one when it is used as a key below.
                                     ArrayList MailArray = new ArrayList();
                                     // respuserID is the assignee's ID, found from the dialog's
                                     // respperson name.
                                     int respuserID = 0;
                                     if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                     {
                                         // The assignee's name gets the quote-to-underscore swap
                                         // before the ID lookup, as on the save path.
                                         respuserID = con.readUserID(ReplaceSingleQuotes_Underscore(frmACA.respperson));
                                         OleDbDataReader mailreader = con.readSpecificAdminUserDtls(respuserID);
                                         while (mailreader.Read())
                                             MailList.Add(mailreader["Email"].ToString());
                                         // The core team is loaded with the FmeaID read from the
                                         // FMEA record above.
                                         OleDbDataReader teamreader = con.readCoreTeam(Convert.ToInt32(FmeaID));
                                         while (teamreader.Read())
                                         {
                                             // Only owners, with Role "O", are notified about
                                             // completed tasks, along with the assignee.
                                             if (teamreader["Role"].ToString() == "O")
                                                 MailArray.Add(teamreader["UserID"].ToString());
                                         }
                                         // Each owner's user details are read by ID, and every
                                         // Email row returned is checked against the list.
                                         for (int i = 0; i < MailArray.Count; i++)
                                         {
                                             // Convert.ToInt32 turns the stored UserID string back
                                             // into the integer key.
                                             OleDbDataReader stmailreader = con.readSpecificAdminUserDtls(Convert.ToInt32(MailArray[i]));
                                             while (stmailreader.Read())
                                             {
                                                 // An owner address is added only if it is not
                                                 // already in the list. An owner who is also the
                                                 // assignee therefore gets one mail, not two.
                                                 if (!MailList.Contains(stmailreader["Email"].ToString()))
                                                     MailList.Add(stmailreader["Email"].ToString());
                                             }
                                         }
                                     }
                                     else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                     {
                                         // The SQL Server branch builds the same two lists, with
                                         // the assignee's address added first.
                                         respuserID = sqlcon.readUserID(ReplaceSingleQuotes_Underscore(frmACA.respperson));
                                         SqlDataReader mailreader = sqlcon.readSpecificAdminUserDtls(respuserID);
                                         while (mailreader.Read())
                                             MailList.Add(mailreader["Email"].ToString());
                                         // The assignee reader is closed before the core team is
                                         // queried.
                                         mailreader.Close();
                                         // Core-team rows are read for the record's FmeaID to
                                         // collect owner IDs.
                                         SqlDataReader teamreader = sqlcon.readCoreTeam(Convert.ToInt32(FmeaID));
                                         while (teamreader.Read())
                                         {
                                             if (teamreader["Role"].ToString() == "O")
                                                 MailArray.Add(teamreader["UserID"].ToString());
                                         }
                                         // The team reader is closed before each owner's details
                                         // are read.
                                         teamreader.Close();
                                         for (int i = 0; i < MailArray.Count; i++)
                                         {
                                             // Each owner's details are read by converted UserID,
                                             // and duplicate addresses are skipped.
                                             SqlDataReader stmailreader = sqlcon.readSpecificAdminUserDtls(Convert.ToInt32(MailArray[i]));
                                             while (stmailreader.Read())
                                             {
                                                 if (!MailList.Contains(stmailreader["Email"].ToString()))
                                                     MailList.Add(stmailreader["Email"].ToString());
                                             }
                                             // Each owner's reader is closed before the next owner
                                             // is queried.
                                             stmailreader.Close();
                                         }
                                     }

                                     // One mail is sent per address. If the assignee has no Email
                                     // row, MailList[0] is the first owner, who then gets the "You
                                     // have completed a task" wording.
                                     for (int i = 0; i < MailList.Count; i++)
                                     {
                                         // The first recipient gets wording in the second person.
                                         // Every later recipient gets the assignee's name in the
                                         // heading and the subject.
                                         if (i == 0)
                                         {
                                             // The first address in MailList receives the
                                             // second-person wording.
                                             toMailID = MailList[i].ToString();
                                             // FmeaNo is cleared and read again, so each
                                             // recipient's summary comes from a fresh FMEA read.
                                             FmeaNo = "";

                                             // The type and description are declared inside the
                                             // branch and filled from the FMEA record below.
                                             string FmeaTypeAuto = "";
                                             string FmeaDesc = "";

                                             string FMEW = "";
                                             if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                             {
                                                 // The FMEA details are read again for this recipient
                                                 // from the first row.
                                                 OleDbDataReader fDetails = con.readSelectedFMEADetails(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                                                 if (fDetails.Read())
                                                 {
                                                     FmeaNo = fDetails["FmeaNo"].ToString();
                                                     FmeaTypeAuto = fDetails["FmeaType"].ToString();
                                                     // Any type other than "P" gives the "Design FMEA"
                                                     // label.
                                                     if (FmeaTypeAuto == "P")
                                                         FMEW = "Process FMEA";
                                                     else
                                                         FMEW = "Design FMEA";
                                                     FmeaDesc = fDetails["FmeaDescription"].ToString();
                                                 }
                                                 // The reader is closed before the body is built.
                                                 fDetails.Close();
                                             }
                                             else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                             {
                                                 // The SQL Server branch reads the same FMEA fields
                                                 // for the first recipient.
                                                 SqlDataReader fDetails = sqlcon.readSelectedFMEADetails(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                                                 if (fDetails.Read())
                                                 {
                                                     FmeaNo = fDetails["FmeaNo"].ToString();
                                                     FmeaTypeAuto = fDetails["FmeaType"].ToString();
                                                     if (FmeaTypeAuto == "P")
                                                         FMEW = "Process FMEA";
                                                     else
                                                         FMEW = "Design FMEA";
                                                     FmeaDesc = fDetails["FmeaDescription"].ToString();
                                                 }
                                                 // The reader is closed before the body is built.
                                                 fDetails.Close();
                                             }
                                             // The heading is addressed to the reader as the
                                             // person who completed the task.
                                             body = "<font face='verdana' color='#000000'><b>You have completed a task.The details are as follows:</b></font><br><br>";
                                             body = body + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr class='bor'> <td width='30%'> FMEA Type </td> <td width='70%'>" + FMEW + "</td> </tr><tr> <td width='30%'> FMEA No.</td> <td width='70%'>" + FmeaNo + "</td> </tr> <tr> <td width='30%'> FMEA Description </td> <td width='70%'>" + FmeaDesc + "</td> </tr> </table><br>";
                                             // The item or process table uses the same shared form
                                             // fields as the new-task mail.
                                             if (FmeaTypeAuto == "P")
                                                 body = body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Process </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                             else
                                                 body = body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Item </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";

                                             // The same "NA" swaps as in the new-task mail are
                                             // applied to the dialog fields before the cause table
                                             // is built.
                                             if (frmACA.causedes == "")
                                                 frmACA.causedes = "NA";
                                             if (frmACA.causeprevention == "")
                                                 frmACA.causeprevention = "NA";
                                             if (frmACA.causecontrol == "")
                                                 frmACA.causecontrol = "NA";
                                             if (frmACA.causeocc == "- Select -")
                                                 frmACA.causeocc = "NA";
                                             if (frmACA.causedetection == "- Select -")
                                                 frmACA.causedetection = "NA";
                                             // The cause RPN is recomputed for each recipient.
                                             // With unchanged inputs it always gives the same
                                             // text.
                                             if (frmACA.causeocc == "NA" || frmACA.causedetection == "NA" || Max_Severity == "")
                                                 rpn = "NA";
                                             else
                                                 rpn = Convert.ToString(Convert.ToInt32(frmACA.causeocc) * Convert.ToInt32(frmACA.causedetection) * Convert.ToInt32(Max_Severity));
                                             // A blank target date becomes "NA".
                                             if (frmACA.targetdate == "")
                                                 frmACA.targetdate = "NA";
                                             // After the first pass these fields already hold
                                             // "NA", so running the same checks in later
                                             // iterations leaves them unchanged.
                                             if (frmACA.actiontaken == "")
                                                 frmACA.actiontaken = "NA";
                                             // RPN1 holds the revised RPN of the action itself,
                                             // shown in the completion table.
                                             string RPN1 = "";
                                             // The action ratings are combo texts, so the
                                             // placeholder becomes "NA" before the product is
                                             // tested.
                                             if (frmACA.actiondet == "- Select -")
                                                 frmACA.actiondet = "NA";
                                             if (frmACA.actionocc == "- Select -")
                                                 frmACA.actionocc = "NA";
                                             if (frmACA.actionsev == "- Select -")
                                                 frmACA.actionsev = "NA";
                                             // The action RPN is detection × occurrence ×
                                             // severity, for example 2 × 3 × 8 = 48. It is "NA" if
                                             // any of the three is unrated.
                                             if (frmACA.actiondet == "NA" || frmACA.actionocc == "NA" || frmACA.actionsev == "NA")
                                                 RPN1 = "NA";
                                             else
                                                 RPN1 = Convert.ToString(Convert.ToInt32(frmACA.actiondet) * Convert.ToInt32(frmACA.actionocc) * Convert.ToInt32(frmACA.actionsev));
                                             // A new message is built for each recipient, with the
                                             // configured sender and this address.
                                             MailMessage Mail = new MailMessage(fromMailID, toMailID);

                                             // this is to add the attachment
                                             Attachment inline = new Attachment(AppDomain.CurrentDomain.BaseDirectory + "\\FMEA_Logo.png");
                                             // Each message gets its own logo attachment, built
                                             // from the file in the base directory.
                                             Mail.Attachments.Add(inline);

                                             // this is the content id, which is used in IMG tag
                                             string contentID = "test@host";
                                             // The same content ID is used for every recipient's
                                             // attachment and its image reference.
                                             inline.ContentId = contentID;


                                             // The cause table is the same one the new-task mail
                                             // uses, so both mails show the cause the same way.
                                             body = body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Cause Description </td> <td width='70%'>" + frmACA.causedes + "</td> </tr> <tr> <td width='30%'>Controls Prevention</td> <td width='70%'>" + frmACA.causeprevention + "</td> </tr> <tr> <td width='30%'>Occurrence </td> <td width='70%'>" + frmACA.causeocc + "</td> </tr> <tr> <td width='30%'>Controls Detection </td> <td width='70%'>" + frmACA.causecontrol + "</td> </tr> <tr> <td width='30%'>Detection </td> <td width='70%'>" + frmACA.causedetection + "</td> </tr> <tr> <td width='30%'>RPN </td> <td width='70%'>" + rpn + "</td> </tr> <tr> <td width='30%'>Recommended Action </td> <td width='70%'>" + frmACA.reccaction + "</td> </tr> <tr> <td width='30%'>" + "Target Date " + "</td> <td width='70%'>" + frmACA.targetdate + "</td> </tr> </table>" + "<br>";
                                             // The completion section adds the action taken, the
                                             // completion date and the revised ratings to the
                                             // cause details sent in the new-task mail.
                                             body = body + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Action Taken </td> <td width='70%'>" + frmACA.actiontaken + "</td> </tr> <tr> <td width='30%'>Completion Date </td> <td width='70%'>" + frmACA.completiondate + "</td> </tr> <tr> <td width='30%'>Severity</td> <td width='70%'>" + frmACA.actionsev + "</td> </tr> <tr> <td width='30%'>Occurance</td> <td width='70%'>" + frmACA.actionocc + "</td> </tr> <tr> <td width='30%'>Detection</td> <td width='70%'>" + frmACA.actiondet + "</td> </tr> <tr> <td width='30%'>" + "RPN" + "</td> <td width='70%'>" + RPN1 + "</td> </tr>" + "</table>" + "<br>";

                                             //set the content for IMG tag
                                             body = body + "<img <img src=\"cid:" + contentID + "\"><br>";

                                             // The version footer is read from the running
                                             // assembly for each message.
                                             body = body + "<font face='verdana' color='#000000'><b>FMEA (ver: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")</b></font><br><br>";
                                             body += "<font face='verdana' color='#000000' size='1'>(Note: This is an automatically generated electronic mail from FMEA Executive software. Do not reply to this e-mail in any case.)</font>";
                                             // The subject is in the second person, matching the
                                             // first recipient's heading.
                                             Subject = "You have completed a task.";
                                             Mail.Subject = Subject;
                                             Mail.Body = body;
                                             // HTML is turned on so the tables and the inline logo
                                             // are rendered.
                                             Mail.IsBodyHtml = true;

                                             // Each send builds its own client with the same
                                             // configured host, port, credentials and SSL flag.
                                             SmtpClient Smtp = new SmtpClient();
                                             Smtp.Host = host.ToString();
                                             // A port of -1 leaves the client's default port in
                                             // place, as in the new-task mail.
                                             if (port != -1)
                                                 Smtp.Port = port;
                                             // The credential pairs the sender address with the
                                             // stored password.
                                             NetworkCredential Credential = new NetworkCredential();
                                             Credential.UserName = fromMailID.ToString();
                                             Credential.Password = password.ToString();
                                             Smtp.UseDefaultCredentials = false;
                                             Smtp.Credentials = Credential;
                                             // SSL is turned on only for the exact text "True".
                                             if (SSL == "True")
                                                 Smtp.EnableSsl = true;
                                             // Each recipient gets a separate send. An exception
                                             // on any send stops the loop, so later addresses in
                                             // MailList get no mail.
                                             Smtp.Send(Mail);
                                         }
                                         else
                                         {
                                             // Every later address is an owner who receives the
                                             // third-person wording.
                                             toMailID = MailList[i].ToString();
                                             // FmeaNo is cleared and then read from the FMEA
                                             // record again for this recipient.
                                             FmeaNo = "";

                                             string FmeaTypeAuto = "";
                                             string FmeaDesc = "";

                                             string FMEW = "";
                                             // The FMEA details are read again from the first row,
                                             // as for the first recipient.
                                             if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                             {
                                                 OleDbDataReader fDetails = con.readSelectedFMEADetails(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                                                 if (fDetails.Read())
                                                 {
                                                     FmeaNo = fDetails["FmeaNo"].ToString();
                                                     FmeaTypeAuto = fDetails["FmeaType"].ToString();
                                                     // The FMEA label follows the same "P" or design
                                                     // rule.
                                                     if (FmeaTypeAuto == "P")
                                                         FMEW = "Process FMEA";
                                                     else
                                                         FMEW = "Design FMEA";
                                                     FmeaDesc = fDetails["FmeaDescription"].ToString();
                                                 }
                                                 // The reader is closed before this recipient's body
                                                 // is built.
                                                 fDetails.Close();
                                             }
                                             else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                             {
                                                 // The SQL Server branch repeats the FMEA read for
                                                 // owner recipients.
                                                 SqlDataReader fDetails = sqlcon.readSelectedFMEADetails(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                                                 if (fDetails.Read())
                                                 {
                                                     FmeaNo = fDetails["FmeaNo"].ToString();
                                                     FmeaTypeAuto = fDetails["FmeaType"].ToString();
                                                     if (FmeaTypeAuto == "P")
                                                         FMEW = "Process FMEA";
                                                     else
                                                         FMEW = "Design FMEA";
                                                     FmeaDesc = fDetails["FmeaDescription"].ToString();
                                                 }
                                                 // The reader is closed before the body is built.
                                                 fDetails.Close();
                                             }
                                             
                                             // The heading names the assignee by the dialog's
                                             // respperson text, so owners can see who completed
                                             // the task.
                                             body = "<font face='verdana' color='#000000'><b>" + frmACA.respperson.ToString() + " has completed a task.The details are as follows:</b></font><br><br>";
                                             // The FMEA summary table is identical for every
                                             // recipient.
                                             body = body + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr class='bor'> <td width='30%'> FMEA Type </td> <td width='70%'>" + FMEW + "</td> </tr><tr> <td width='30%'> FMEA No.</td> <td width='70%'>" + FmeaNo + "</td> </tr> <tr> <td width='30%'> FMEA Description </td> <td width='70%'>" + FmeaDesc + "</td> </tr> </table><br>";
                                             // The process or item label depends on the FMEA type
                                             // read for this recipient.
                                             if (FmeaTypeAuto == "P")
                                                 body = body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Process </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                             else
                                                 body = body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Item </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                             
                                             // On later passes these fields already read "NA", so
                                             // these checks change nothing, but they keep each
                                             // branch self-contained.
                                             if (frmACA.causedes == "")
                                                 frmACA.causedes = "NA";
                                             if (frmACA.causeprevention == "")
                                                 frmACA.causeprevention = "NA";
                                             if (frmACA.causecontrol == "")
                                                 frmACA.causecontrol = "NA";
                                             if (frmACA.causeocc == "- Select -")
                                                 frmACA.causeocc = "NA";
                                             if (frmACA.causedetection == "- Select -")
                                                 frmACA.causedetection = "NA";
                                             // The cause RPN gives the same result as for the
                                             // first recipient, since its inputs are unchanged.
                                             if (frmACA.causeocc == "NA" || frmACA.causedetection == "NA" || Max_Severity == "")
                                                 rpn = "NA";
                                             else
                                                 rpn = Convert.ToString(Convert.ToInt32(frmACA.causeocc) * Convert.ToInt32(frmACA.causedetection) * Convert.ToInt32(Max_Severity));
                                             if (frmACA.targetdate == "")
                                                 frmACA.targetdate = "NA";
                                             // actiontaken is already "NA" if it was blank on the
                                             // first pass.
                                             if (frmACA.actiontaken == "")
                                                 frmACA.actiontaken = "NA";
                                             // RPN1 is recomputed from the action ratings for this
                                             // recipient.
                                             string RPN1 = "";
                                             if (frmACA.actiondet == "- Select -")
                                                 frmACA.actiondet = "NA";
                                             if (frmACA.actionocc == "- Select -")
                                                 frmACA.actionocc = "NA";
                                             if (frmACA.actionsev == "- Select -")
                                                 frmACA.actionsev = "NA";
                                             // For example, detection 2, occurrence 3 and severity
                                             // 8 give "48". Any "NA" gives "NA".
                                             if (frmACA.actiondet == "NA" || frmACA.actionocc == "NA" || frmACA.actionsev == "NA")
                                                 RPN1 = "NA";
                                             else
                                                 RPN1 = Convert.ToString(Convert.ToInt32(frmACA.actiondet) * Convert.ToInt32(frmACA.actionocc) * Convert.ToInt32(frmACA.actionsev));
                                             // Owners get their own message addressed to this
                                             // entry of MailList.
                                             MailMessage Mail = new MailMessage(fromMailID, toMailID);

                                             // this is to add the attachment
                                             Attachment inline = new Attachment(AppDomain.CurrentDomain.BaseDirectory + "\\FMEA_Logo.png");
                                             // The logo attachment is added again for this
                                             // message.
                                             Mail.Attachments.Add(inline);

                                             // this is the content id, which is used in IMG tag
                                             string contentID = "test@host";
                                             // The content ID matches the cid reference added to
                                             // this body.
                                             inline.ContentId = contentID;


                                             // Owners get the same cause table as the first
                                             // recipient.
                                             body = body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Cause Description </td> <td width='70%'>" + frmACA.causedes + "</td> </tr> <tr> <td width='30%'>Controls Prevention</td> <td width='70%'>" + frmACA.causeprevention + "</td> </tr> <tr> <td width='30%'>Occurrence </td> <td width='70%'>" + frmACA.causeocc + "</td> </tr> <tr> <td width='30%'>Controls Detection </td> <td width='70%'>" + frmACA.causecontrol + "</td> </tr> <tr> <td width='30%'>Detection </td> <td width='70%'>" + frmACA.causedetection + "</td> </tr> <tr> <td width='30%'>RPN </td> <td width='70%'>" + rpn + "</td> </tr> <tr> <td width='30%'>Recommended Action </td> <td width='70%'>" + frmACA.reccaction + "</td> </tr> <tr> <td width='30%'>" + "Target Date " + "</td> <td width='70%'>" + frmACA.targetdate + "</td> </tr> </table>" + "<br>";
                                             // Owners also get the completion table with the
                                             // action taken, the completion date and the revised
                                             // ratings.
                                             body = body + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Action Taken </td> <td width='70%'>" + frmACA.actiontaken + "</td> </tr> <tr> <td width='30%'>Completion Date </td> <td width='70%'>" + frmACA.completiondate + "</td> </tr> <tr> <td width='30%'>Severity</td> <td width='70%'>" + frmACA.actionsev + "</td> </tr> <tr> <td width='30%'>Occurance</td> <td width='70%'>" + frmACA.actionocc + "</td> </tr> <tr> <td width='30%'>Detection</td> <td width='70%'>" + frmACA.actiondet + "</td> </tr> <tr> <td width='30%'>" + "RPN" + "</td> <td width='70%'>" + RPN1 + "</td> </tr>" + "</table>" + "<br>";
                                             //set the content for IMG tag
                                             body = body + "<img <img src=\"cid:" + contentID + "\"><br>";
                                             // The version footer follows the logo, as in every
                                             // other mail.
                                             body = body + "<font face='verdana' color='#000000'><b>FMEA (ver: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")</b></font><br><br>";
                                             body += "<font face='verdana' color='#000000' size='1'>(Note: This is an automatically generated electronic mail from FMEA Executive software. Do not reply to this e-mail in any case.)</font>";
                                             // The subject names the assignee, matching the
                                             // third-person heading.
                                             Subject = frmACA.respperson.ToString() + " has completed a task.";
                                             Mail.Subject = Subject;
                                             Mail.Body = body;
                                             // HTML rendering is turned on for the owner mail as
                                             // well.
                                             Mail.IsBodyHtml = true;

                                             // The owner mail uses a new client with the same
                                             // configuration values.
                                             SmtpClient Smtp = new SmtpClient();
                                             Smtp.Host = host.ToString();
                                             // The configured port is applied unless it is -1.
                                             if (port != -1)
                                                 Smtp.Port = port;
                                             // The same sender credentials are used for every
                                             // owner.
                                             NetworkCredential Credential = new NetworkCredential();
                                             Credential.UserName = fromMailID.ToString();
                                             Credential.Password = password.ToString();
                                             Smtp.UseDefaultCredentials = false;
                                             Smtp.Credentials = Credential;
                                             // SSL follows the same exact "True" test.
                                             if (SSL == "True")
                                                 Smtp.EnableSsl = true;
                                             // A failure on this send stops the loop, and owners
                                             // later in MailList get no mail.
                                             Smtp.Send(Mail);
                                         }
                                     }
                                 }
                                 catch (Exception ex)
                                 {
                                     // This catch does not reset the cursor, because control goes
                                     // on to the reset after the mail block.
                                     MessageBox.Show(ex.Message);
                                     // Completion-mail failures go to the same log file as
                                     // new-task failures.
                                     string fmFile = AppDomain.CurrentDomain.BaseDirectory + "Emaillog.txt";
                                     FileStream mfileStream;
                                     // Append keeps earlier lines, and Create starts the file when
                                     // it is missing.
                                     if (System.IO.File.Exists(fmFile))
                                     {
                                         mfileStream = new FileStream(fmFile, FileMode.Append);
                                     }
                                     else
                                     {
                                         mfileStream = new FileStream(fmFile, FileMode.Create);
                                     }
                                     StreamWriter mstreamWrite = new StreamWriter(mfileStream);
                                     // The log line format is the same as in the new-task catch:
                                     // time, tab, message.
                                     mstreamWrite.WriteLine(DateTime.Now.ToString() + "\t" + ex.Message);
                                     mstreamWrite.Flush();
                                     mfileStream.Flush();
                                     // The stream is closed after both flushes so the log line is
                                     // written before the handler continues.
                                     mfileStream.Close();
                                 }
                             }

                         }
                     }
                     // This reset runs after any mail attempt, after a handled mail failure, and
                     // when no mail was requested.
                     this.Cursor = Cursors.Default;
                }
                else
                {
                    // This message is shown when no row is selected or the current row is a cause
                    // row. Nothing is loaded into the dialog in that case.
                    MessageBox.Show("Please select an Action to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // The cursor is reset first, since the failure may have happened after the wait
                // cursor was set.
                this.Cursor = Cursors.Default;
                // Any exception that reaches this point, from loading, saving or refreshing, calls
                // removemasterentry before the error messages are shown.
                removemasterentry();
                // The generic message is shown first and the exception text second, in two
                // separate boxes.
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MessageBox.Show(ex.Message);
            }
        }
    }
}

/*
 * Adds a recommended action under an existing cause in the cause/action grid and, when asked,
 * e-mails the people concerned. It fills the action dialog's severity, responsible-person and
 * cause rating combos from the design or process scales that the FMEA's type selects. It then
 * loads the selected cause's details into the dialog and reopens the dialog until a recommended
 * action is entered. On OK it converts the dialog's values, inserts the action through con or
 * sqlcon according to the Database setting, rebinds the grid with CauseBindData and moves to the
 * new row via showAddedAction. Only after the save does it read the SMTP settings and send an
 * assignment mail for an active action or completion mails for a completed one, logging send
 * failures to a text file. Each read or write is followed by CloseConnection on the same shared
 * connection object, and the mail steps read the dialog's fields after it has closed.
 */
using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;
using System.Net.Mail;
using System.Net;

namespace FMEAWindows
{
    public partial class frmEffect_Cause : Form
    {
        //add action
        private void tsbtnAddAction_Click(object sender, EventArgs e)
        {
            // Any exception thrown anywhere in this handler, before or after the insert, lands in
            // the outer catch, which calls removemasterentry and reports that the data could not
            // be saved.
            try
            {
                //obtain current fmea ID
                string fmeaid = FMEAWindows.Properties.Settings.Default.FmeaID.ToString();
                // Index of the grid row that owns the cause. After the grid is rebound, it is used
                // to find and select the new action.
                int saveposition = 0;

                //create a new instance of add cause frm
                frmAdd_EditCauseAction frmaddaction = new frmAdd_EditCauseAction(IscloudLogin);
                // One dialog instance is created here and reused for every ShowDialog in the retry
                // loop below, so all of its combos are filled before the first showing and keep
                // their contents between attempts.
                frmaddaction.Text = "Add New Action";
                #region Frequency

                // Every database step branches on this setting. Any value other than "AccessDB" or
                // "SqlDB" skips the loading, the insert and the e-mail lookups alike.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The FMEA is read by the ID from the settings. Convert.ToInt32 on the
                    // setting's string form gives the same number back. If no row comes back,
                    // cmbSeverity is neither cleared nor refilled, and the later Items[0]
                    // selection relies on whatever items the dialog already holds.
                    OleDbDataReader rdfmea = con.readSelectedFMEADetails(Convert.ToInt32(fmeaid));
                    // Each returned row clears and refills the combo, so if several rows came
                    // back, the type of the last one decides which scale is offered.
                    while (rdfmea.Read())
                    {
                        // Column 3 of the FMEA details holds the type: "D" (design) or "P"
                        // (process). Each type has its own rating table, so the type decides which
                        // scale fills the combo.
                        if (rdfmea.GetValue(3).ToString() == "D")
                        {
                            // This second reader is opened while rdfmea is still open. It is
                            // closed before the loop moves on to the next FMEA row.
                            OleDbDataReader rdfreq = con.readDesignSeverity();
                            // Clearing first drops any items the dialog started with. The list
                            // then holds exactly the placeholder followed by the checked ratings,
                            // in the order the reader returns them.
                            frmaddaction.cmbSeverity.Items.Clear();
                            frmaddaction.cmbSeverity.Items.Add("- Select -");
                            // Unchecked ratings are read but skipped. If every rating is
                            // unchecked, only the placeholder remains and severity can only be
                            // saved as 0.
                            while (rdfreq.Read())
                            {
                                // Only ratings whose CheckYN flag is the string "true" are
                                // offered. The comparison is case-sensitive and exact.
                                if (rdfreq["CheckYN"].ToString() == "true")
                                {
                                    // Ratings are added as boxed ints, not strings. Later lookups
                                    // such as Items.Contains and SelectedItem depend on matching
                                    // ints.
                                    frmaddaction.cmbSeverity.Items.Add(Convert.ToInt32(rdfreq["Rating"]));
                                }
                            }

                            // Closed inside the type branch so that no severity reader stays open
                            // once the FMEA reader advances.
                            rdfreq.Close();
                        }
                        else if (rdfmea.GetValue(3).ToString() == "P")
                        {
                            // The process branch mirrors the design branch but reads the process
                            // severity table, so a process FMEA offers its own rating set.
                            OleDbDataReader rdpfreq = con.readProcessSeverity();
                            frmaddaction.cmbSeverity.Items.Clear();
                            frmaddaction.cmbSeverity.Items.Add("- Select -");
                            while (rdpfreq.Read())
                            {
                                if (rdpfreq["CheckYN"].ToString() == "true")
                                {
                                    frmaddaction.cmbSeverity.Items.Add(Convert.ToInt32(rdpfreq["Rating"]));
                                }
                            }
                            rdpfreq.Close();
                        }
                    }
                    // The FMEA reader is closed only after every row has been handled, and the
                    // shared connection is closed only after the reader.
                    rdfmea.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // Same lookup as the Access branch, through the SQL Server helper object,
                    // which is used for every step when Database is "SqlDB".
                    SqlDataReader rdfmea = sqlcon.readSelectedFMEADetails(Convert.ToInt32(fmeaid));
                    DataTable dtfmea = new DataTable();
                    // The SQL branch buffers the FMEA row into a DataTable first. This lets the
                    // reader be consumed before further readers are opened on the same connection
                    // object.
                    dtfmea.Load(rdfmea);
                    // Columns are read by position here, as in the Access branch. Column 3 of the
                    // buffered row carries the "D" or "P" type.
                    foreach (DataRow rowfmea in dtfmea.Rows)
                    {
                        if (rowfmea[3].ToString() == "D")
                        {
                            // The rating reader is also buffered into a DataTable before its rows
                            // are walked. The combo is filled from the table, not from the live
                            // reader.
                            SqlDataReader rdfreq = sqlcon.readDesignSeverity();
                            DataTable dtdfreq = new DataTable();
                            dtdfreq.Load(rdfreq);
                            // As in the Access branch, the list is rebuilt from scratch for every
                            // FMEA row, so only the last row's scale survives.
                            frmaddaction.cmbSeverity.Items.Clear();
                            frmaddaction.cmbSeverity.Items.Add("- Select -");
                            foreach (DataRow rowdfreq in dtdfreq.Rows)
                            {
                                if (rowdfreq["CheckYN"].ToString() == "true")
                                {
                                    frmaddaction.cmbSeverity.Items.Add(Convert.ToInt32(rowdfreq["Rating"]));
                                }
                            }

                            // The reader is closed after the rows have been loaded into dtdfreq,
                            // which the loop above used.
                            rdfreq.Close();
                        }
                        else if (rowfmea[3].ToString() == "P")
                        {
                            // Process severity for SQL Server. It has the same structure as the
                            // design branch, with its own table and DataTable.
                            SqlDataReader rdpfreq = sqlcon.readProcessSeverity();
                            DataTable dtpfreq = new DataTable();
                            dtpfreq.Load(rdpfreq);
                            frmaddaction.cmbSeverity.Items.Clear();
                            frmaddaction.cmbSeverity.Items.Add("- Select -");
                            foreach (DataRow rowpfreq in dtpfreq.Rows)
                            {
                                if (rowpfreq["CheckYN"].ToString() == "true")
                                {
                                    frmaddaction.cmbSeverity.Items.Add(Convert.ToInt32(rowpfreq["Rating"]));
                                }
                            }
                            // Closed before the next FMEA row is looked at, like the design reader
                            // above.
                            rdpfreq.Close();
                        }
                    }
                    // The FMEA reader is closed after its rows were already copied into dtfmea,
                    // then the shared SQL connection is closed.
                    rdfmea.Close();
                    // Each region closes the connection when it is done, so the next region's
                    // helper call starts again on a closed connection object.
                    sqlcon.CloseConnection();
                }
                // Index 0 is always the "- Select -" placeholder, so the severity combo starts
                // unselected.
                frmaddaction.cmbSeverity.SelectedItem = frmaddaction.cmbSeverity.Items[0];
                #endregion Frequency

                #region Resp Person

                // The responsible-person list is built separately from the rating scales. It holds
                // the core team of the current FMEA.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // int.Parse is used on the same setting string as Convert.ToInt32 above. Both
                    // throw on a non-numeric ID, which lands in the outer catch.
                    OleDbDataReader rdCoreTeam = con.readCoreTeam(int.Parse(fmeaid));
                    // The list is rebuilt from scratch, so the placeholder always sits at index 0,
                    // which the save step and the mail check depend on.
                    frmaddaction.cmbRespPerson.Items.Clear();
                    frmaddaction.cmbRespPerson.Items.Add("- Select -");
                    // Team members are added in reader order. No duplicate check is made, so a
                    // name returned twice is listed twice.
                    while (rdCoreTeam.Read())
                    {
                        // Names are converted back from the stored form with
                        // ReplaceUnderscore_SingleQuotes. On save, ReplaceSingleQuotes_Underscore
                        // reverses this before looking up the user ID.
                        frmaddaction.cmbRespPerson.Items.Add(ReplaceUnderscore_SingleQuotes(rdCoreTeam["DisplayName"].ToString()));
                    }
                    // The reader is closed before the connection, matching the order used in every
                    // other region.
                    rdCoreTeam.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL Server version of the core-team read fills the same combo with the
                    // same conversion of DisplayName.
                    SqlDataReader rdCoreTeam = sqlcon.readCoreTeam(int.Parse(fmeaid));
                    frmaddaction.cmbRespPerson.Items.Clear();
                    frmaddaction.cmbRespPerson.Items.Add("- Select -");
                    while (rdCoreTeam.Read())
                    {
                        frmaddaction.cmbRespPerson.Items.Add(ReplaceUnderscore_SingleQuotes(rdCoreTeam["DisplayName"].ToString()));
                    }
                    // Unlike the SQL rating reads, this reader is consumed directly without a
                    // DataTable, because no other reader is opened while it is in use.
                    rdCoreTeam.Close();
                    sqlcon.CloseConnection();
                }
                // The placeholder is selected by default. Leaving it selected means no responsible
                // person is assigned (ID 0) and no e-mail is sent.
                frmaddaction.cmbRespPerson.SelectedItem = frmaddaction.cmbRespPerson.Items[0];
                #endregion 

                //set all the fields in the frm to 0.
                frmaddaction.cmbSeverity.SelectedItem = frmaddaction.cmbSeverity.Items[0];
                // These combos are not refilled here. They rely on the dialog's own item list,
                // with a placeholder at index 0.
                frmaddaction.cmbOccurance.SelectedItem = frmaddaction.cmbOccurance.Items[0];
                // Selecting Items[0] needs at least one item in each combo. An empty combo makes
                // this throw, and the exception lands in the outer catch before the dialog is
                // shown.
                frmaddaction.cmbDetection.SelectedItem = frmaddaction.cmbDetection.Items[0];

                // A new action starts as Active unless the user switches it to Complete.
                frmaddaction.rdbtnActive.Checked = true;

                //case: User selected a row to enter an action
                if (dgvCauseAction.SelectedRows.Count > 0)
                {
                    #region Design&Process_Occurrence&Detection

                    // The cause-level occurrence and detection scales are loaded only when a row
                    // is selected. Without a selection the handler ends with a message instead.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The FMEA is read again, this time to choose the cause-level occurrence
                        // and detection scales. They fill cmbCOccurance and cmbCDetection,
                        // separate from the action's own combos.
                        OleDbDataReader rdfmea = con.readSelectedFMEADetails(int.Parse(fmeaid));

                        // As with severity, each returned row rebuilds both cause combos, so the
                        // last row's type wins if several come back.
                        while (rdfmea.Read())
                        {
                            if (rdfmea.GetValue(3).ToString() == "D")
                            {
                                // The column is spelled checkYN here and CheckYN for severity.
                                // Both the reader and DataRow name lookups fall back to a
                                // case-insensitive match, so both spellings find the same column.
                                OleDbDataReader rdfoc = con.readDesignOccurrence();
                                // The occurrence list is reset to the placeholder first. The later
                                // cause-detail step can then append a stored rating that is
                                // missing from the checked scale.
                                frmaddaction.cmbCOccurance.Items.Clear();
                                frmaddaction.cmbCOccurance.Items.Add("- Select -");
                                // The occurrence ratings are added as boxed ints, like severity,
                                // so the later Items.Contains check on the cause's stored
                                // occurrence compares ints with ints.
                                while (rdfoc.Read())
                                {
                                    if (rdfoc["checkYN"].ToString() == "true")
                                    {
                                        // The design occurrence table is read by its "Rank"
                                        // column. The process occurrence table and both detection
                                        // tables use "Rating".
                                        frmaddaction.cmbCOccurance.Items.Add(Convert.ToInt32(rdfoc["Rank"]));
                                    }
                                }
                                // The occurrence reader is closed before the detection reader is
                                // opened, so at most two readers are open at once: rdfmea and one
                                // rating reader.
                                rdfoc.Close();

                                // Design detection reads its "Rating" column, unlike design
                                // occurrence, which reads "Rank".
                                OleDbDataReader rdfdec = con.readDesignDetection();
                                // The detection list gets its own placeholder at index 0. The
                                // cause-detail step selects it when the stored detection is 0.
                                frmaddaction.cmbCDetection.Items.Clear();
                                frmaddaction.cmbCDetection.Items.Add("- Select -");

                                // Only checked detection ratings are offered. An unchecked stored
                                // value is still shown, because the cause-detail step appends it.
                                while (rdfdec.Read())
                                {
                                    if (rdfdec["checkYN"].ToString() == "true")
                                    {
                                        frmaddaction.cmbCDetection.Items.Add(Convert.ToInt32(rdfdec["Rating"]));
                                    }
                                }
                                // Closed inside the design branch, before the next FMEA row is
                                // read.
                                rdfdec.Close();
                            }
                            else if (rdfmea.GetValue(3).ToString() == "P")
                            {
                                // The process occurrence table is read by its "Rating" column,
                                // where the design table uses "Rank".
                                OleDbDataReader rdpoc = con.readProcessOccurrence();
                                frmaddaction.cmbCOccurance.Items.Clear();
                                frmaddaction.cmbCOccurance.Items.Add("- Select -");
                                while (rdpoc.Read())
                                {
                                    if (rdpoc["checkYN"].ToString() == "true")
                                    {
                                        frmaddaction.cmbCOccurance.Items.Add(Convert.ToInt32(rdpoc["Rating"]));
                                    }
                                }
                                // Closed before the process detection reader is opened, keeping
                                // one rating reader open at a time.
                                rdpoc.Close();

                                // Process detection fills the same cmbCDetection combo that the
                                // design branch would have filled.
                                OleDbDataReader rdpdec = con.readProcessDetection();
                                frmaddaction.cmbCDetection.Items.Clear();
                                frmaddaction.cmbCDetection.Items.Add("- Select -");
                                while (rdpdec.Read())
                                {
                                    if (rdpdec["checkYN"].ToString() == "true")
                                    {
                                        frmaddaction.cmbCDetection.Items.Add(Convert.ToInt32(rdpdec["Rating"]));
                                    }
                                }
                                // Closed inside the process branch, before the FMEA reader
                                // advances.
                                rdpdec.Close();
                            }
                        }
                        // The reader is closed first, then the connection, as in the other Access
                        // regions.
                        rdfmea.Close();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL Server path repeats the Access logic with buffered tables.
                        SqlDataReader rdfmea = sqlcon.readSelectedFMEADetails(int.Parse(fmeaid));
                        DataTable dtfmea = new DataTable();
                        // Loading the FMEA row into a table first means the rating readers below
                        // are opened after rdfmea has been fully read.
                        dtfmea.Load(rdfmea);
                        foreach (DataRow rowfmea in dtfmea.Rows)
                        {
                            // A type that is neither "D" nor "P" fills neither cause combo. They
                            // then keep the dialog's own items, and the later Items[0] selections
                            // depend on those.
                            if (rowfmea[3].ToString() == "D")
                            {
                                // Design occurrence on SQL Server also reads the "Rank" column, in
                                // line with the Access branch.
                                SqlDataReader rdfoc = sqlcon.readDesignOccurrence();
                                DataTable dtdfoc = new DataTable();
                                dtdfoc.Load(rdfoc);
                                frmaddaction.cmbCOccurance.Items.Clear();
                                frmaddaction.cmbCOccurance.Items.Add("- Select -");
                                foreach (DataRow rowdfoc in dtdfoc.Rows)
                                {
                                    if (rowdfoc["checkYN"].ToString() == "true")
                                    {
                                        frmaddaction.cmbCOccurance.Items.Add(Convert.ToInt32(rowdfoc["Rank"]));
                                    }
                                }
                                // The reader is closed after DataTable.Load has consumed it and
                                // the rows have been copied into the combo.
                                rdfoc.Close();

                                // The detection ratings are buffered the same way before the combo
                                // is rebuilt.
                                SqlDataReader rdfdec = sqlcon.readDesignDetection();
                                DataTable dtdfdec = new DataTable();
                                dtdfdec.Load(rdfdec);
                                frmaddaction.cmbCDetection.Items.Clear();
                                frmaddaction.cmbCDetection.Items.Add("- Select -");

                                foreach (DataRow rowdfdec in dtdfdec.Rows)
                                {
                                    if (rowdfdec["checkYN"].ToString() == "true")
                                    {
                                        frmaddaction.cmbCDetection.Items.Add(Convert.ToInt32(rowdfdec["Rating"]));
                                    }
                                }
                                // Closed before the next FMEA row, leaving no rating reader open
                                // across rows.
                                rdfdec.Close();

                            }
                            else if (rowfmea[3].ToString() == "P")
                            {
                                // Process occurrence on SQL Server reads "Rating", as in the
                                // Access branch.
                                SqlDataReader rdpoc = sqlcon.readProcessOccurrence();
                                DataTable dtdpoc = new DataTable();
                                dtdpoc.Load(rdpoc);
                                frmaddaction.cmbCOccurance.Items.Clear();
                                frmaddaction.cmbCOccurance.Items.Add("- Select -");
                                foreach (DataRow rowdpoc in dtdpoc.Rows)
                                {
                                    if (rowdpoc["checkYN"].ToString() == "true")
                                    {
                                        frmaddaction.cmbCOccurance.Items.Add(Convert.ToInt32(rowdpoc["Rating"]));
                                    }
                                }
                                rdpoc.Close();

                                // The process detection scale fills cmbCDetection with the
                                // placeholder first.
                                SqlDataReader rdpdec = sqlcon.readProcessDetection();
                                DataTable dtdpdec = new DataTable();
                                dtdpdec.Load(rdpdec);
                                frmaddaction.cmbCDetection.Items.Clear();
                                frmaddaction.cmbCDetection.Items.Add("- Select -");
                                foreach (DataRow rowdpdec in dtdpdec.Rows)
                                {
                                    if (rowdpdec["checkYN"].ToString() == "true")
                                    {
                                        frmaddaction.cmbCDetection.Items.Add(Convert.ToInt32(rowdpdec["Rating"]));
                                    }
                                }
                                // The last rating reader of the process branch is closed here.
                                rdpdec.Close();
                            }
                        }
                        // The FMEA reader is closed, then the shared SQL connection, before the
                        // cause itself is read.
                        rdfmea.Close();
                        sqlcon.CloseConnection();
                    }
                    #endregion


                    // Both IDs start empty and are filled from the current row's Tag.
                    // int.Parse(causeID) below throws on an empty or non-numeric tag, and that
                    // ends in the outer catch.
                    string causeID;
                    string processID;

                    causeID = "";
                    processID = "";
                    // A row with a cause description is the cause's own row, and its Tag holds
                    // just the cause ID. Other rows are action rows under a cause, and their Tag
                    // is "CauseID_ProcessID".
                    if (dgvCauseAction.CurrentRow.Cells["CauseDescription"].Value != null)
                    {
                        // On a cause row the current row is itself the cause's header row, so its
                        // index is kept directly as the position for showAddedAction.
                        saveposition = dgvCauseAction.CurrentRow.Index;
                        //get the cause ID in the current tag
                        causeID = dgvCauseAction.CurrentRow.Tag.ToString();
                    }
                    else
                    {
                        //tag is in terms of CauseID & ProcessID
                        string[] stringcol = dgvCauseAction.CurrentRow.Tag.ToString().Split('_');
                        // Index 0 of the split tag is the cause ID used for all later lookups and
                        // for the insert.
                        causeID = stringcol[0].ToString();
                        // A tag without an underscore has no index 1, so this throws
                        // IndexOutOfRangeException and the handler goes to the outer catch.
                        processID = stringcol[1].ToString();
                        // The search starts at the selected action row itself. That row has no
                        // cause description, so the loop moves on to the rows above it.
                        saveposition = dgvCauseAction.CurrentRow.Index;
                        // i is declared outside the loop so that its value after the break, the
                        // header row's index, can be stored in saveposition.
                        int i = 0;
                        // Walks upward from the selected action row to the nearest row with a
                        // cause description. That row is the cause's header row. For example,
                        // selecting row 7 under a cause at row 4 gives saveposition 4.
                        for (i = saveposition; i >= 0; i--)
                        {
                            // A non-null CauseDescription cell marks a cause header row. Action
                            // rows leave that cell null, so the first non-null cell found going
                            // upward belongs to the owning cause.
                            if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                            {
                                break;
                            }
                        }
                        // If no row above has a description, the loop runs past row 0 and i ends
                        // at -1.
                        saveposition = i;
                    }

                    #region Cause occurrence_Detection Details
                    // The cause itself is read so that the dialog shows its description, controls
                    // and current ratings beside the new action.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The cause ID parsed from the tag selects the record. It comes from the
                        // header row or from the first part of an action row's tag.
                        OleDbDataReader rd = con.readCauseDetails(int.Parse(causeID));
                        // If several rows match, the last one read decides what the dialog shows.
                        // If none match, the cause fields keep whatever the dialog already held.
                        while (rd.Read())
                        {
                            // Text fields are converted back from their stored form before
                            // display, the reverse of the conversion applied when saving.
                            frmaddaction.txtCauseDesc.Text = ReplaceUnderscore_SingleQuotes(rd["CauseDescription"].ToString()); ;
                            // The prevention control is shown in txtPrevCtrl. The group is
                            // disabled later, so the user cannot change it here.
                            frmaddaction.txtPrevCtrl.Text = ReplaceUnderscore_SingleQuotes(rd["PrevControl"].ToString());
                            // A stored rating of 0 means the cause has no occurrence rating, so
                            // the placeholder is selected.
                            if (int.Parse(rd["Occurance"].ToString()) == 0)
                                frmaddaction.cmbCOccurance.SelectedItem = frmaddaction.cmbCOccurance.Items[0];
                            else
                            {
                                // A stored rating may no longer be among the checked scale values.
                                // It is added to the list so the saved value still shows instead
                                // of being lost.
                                if (frmaddaction.cmbCOccurance.Items.Contains(int.Parse(rd["Occurance"].ToString())))
                                    frmaddaction.cmbCOccurance.SelectedItem = int.Parse(rd["Occurance"].ToString());
                                else
                                {
                                    // Items.Contains and the SelectedItem setter both compare with
                                    // Equals, so a newly boxed int matches a stored boxed int of
                                    // the same value. For example, with checked ratings 2, 3 and 4
                                    // and a stored 7, the 7 is appended after 4 and selected.
                                    frmaddaction.cmbCOccurance.Items.Add(int.Parse(rd["Occurance"].ToString()));
                                    // The value is selected right after being appended, so the
                                    // combo shows the stored rating instead of the placeholder.
                                    frmaddaction.cmbCOccurance.SelectedItem = int.Parse(rd["Occurance"].ToString());
                                }
                            }

                            // The detection control text is loaded between the two ratings and is
                            // converted the same way as the other text fields.
                            frmaddaction.txtDetectCtrl.Text = ReplaceUnderscore_SingleQuotes(rd["DetControl"].ToString());
                            // Detection follows the same rule as occurrence: 0 selects the
                            // placeholder, and an unlisted stored value is appended and selected.
                            if (int.Parse(rd["Detection"].ToString()) == 0)
                                frmaddaction.cmbCDetection.SelectedItem = frmaddaction.cmbCDetection.Items[0];
                            else
                            {
                                // A null or empty Detection value makes int.Parse throw a
                                // FormatException, which the outer catch reports before the dialog
                                // is ever shown.
                                if (frmaddaction.cmbCDetection.Items.Contains(int.Parse(rd["Detection"].ToString())))
                                    frmaddaction.cmbCDetection.SelectedItem = int.Parse(rd["Detection"].ToString());
                                else
                                {
                                    // An out-of-scale detection rating is appended at the end of
                                    // the list, after the checked values, and is not sorted into
                                    // place.
                                    frmaddaction.cmbCDetection.Items.Add(int.Parse(rd["Detection"].ToString()));
                                    frmaddaction.cmbCDetection.SelectedItem = int.Parse(rd["Detection"].ToString());
                                }
                            }

                        }
                        // Reader and connection are closed before ShowDialog, so no database
                        // object stays open while the modal dialog waits for the user.
                        rd.Close();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL Server cause read is used directly as a reader, since no second
                        // reader is opened while it is being read.
                        SqlDataReader rd = sqlcon.readCauseDetails(int.Parse(causeID));
                        while (rd.Read())
                        {
                            frmaddaction.txtCauseDesc.Text = ReplaceUnderscore_SingleQuotes(rd["CauseDescription"].ToString()); ;
                            frmaddaction.txtPrevCtrl.Text = ReplaceUnderscore_SingleQuotes(rd["PrevControl"].ToString());
                            // Zero means unrated and selects the placeholder, as in the Access
                            // branch.
                            if (int.Parse(rd["Occurance"].ToString()) == 0)
                                frmaddaction.cmbCOccurance.SelectedItem = frmaddaction.cmbCOccurance.Items[0];
                            else
                            {
                                // Same append-if-missing rule as the Access branch. The saved
                                // occurrence is always selectable, even when it is no longer
                                // checked in the scale.
                                if (frmaddaction.cmbCOccurance.Items.Contains(int.Parse(rd["Occurance"].ToString())))
                                    frmaddaction.cmbCOccurance.SelectedItem = int.Parse(rd["Occurance"].ToString());
                                else
                                {
                                    frmaddaction.cmbCOccurance.Items.Add(int.Parse(rd["Occurance"].ToString()));
                                    frmaddaction.cmbCOccurance.SelectedItem = int.Parse(rd["Occurance"].ToString());
                                }
                            }

                            frmaddaction.txtDetectCtrl.Text = ReplaceUnderscore_SingleQuotes(rd["DetControl"].ToString());
                            // Detection on SQL Server follows the same placeholder and append
                            // rules.
                            if (int.Parse(rd["Detection"].ToString()) == 0)
                                frmaddaction.cmbCDetection.SelectedItem = frmaddaction.cmbCDetection.Items[0];
                            else
                            {
                                if (frmaddaction.cmbCDetection.Items.Contains(int.Parse(rd["Detection"].ToString())))
                                    frmaddaction.cmbCDetection.SelectedItem = int.Parse(rd["Detection"].ToString());
                                else
                                {
                                    frmaddaction.cmbCDetection.Items.Add(int.Parse(rd["Detection"].ToString()));
                                    frmaddaction.cmbCDetection.SelectedItem = int.Parse(rd["Detection"].ToString());
                                }
                            }

                        }
                        // Closed before the dialog opens, as on the Access path.
                        rd.Close();
                        sqlcon.CloseConnection();
                    }
                    #endregion Cause Details

                    // The cause fields are shown read-only. This dialog only adds an action to an
                    // existing cause.
                    frmaddaction.gbCause.Enabled = false;

                    // The cause description is not required here, because it is already filled
                    // from the database.
                    frmaddaction.lblStarCauseDesc.Visible = false;

                    // Starting with a default DialogResult means dr is always assigned before the
                    // loop reads it.
                    DialogResult dr = new DialogResult();
                    // Reopens the dialog until the recommended action is non-empty or the user
                    // leaves with anything other than OK. The values the user entered stay on the
                    // form between attempts.
                    while (true)
                    {
                        // The same populated instance is shown each time. Selections and typed
                        // text from the previous attempt stay in place.
                        dr = frmaddaction.ShowDialog();
                        // Only OK is checked further. Any other result ends the loop, and nothing
                        // is saved.
                        if (dr == DialogResult.OK)
                        {
                            //do not check the action status
                            this.Cursor = Cursors.WaitCursor;
                            // The recommended action is the only field enforced as mandatory here.
                            if (frmaddaction.txtRecAct.Text == "")
                            {
                                // A recommended action made only of spaces is not empty, so it
                                // passes this check. Only a completely empty box reopens the
                                // dialog.
                                MessageBox.Show("Fields marked * should not be blank...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            else
                            {
                                // Leaves the loop with dr still OK, which leads into the save
                                // block below.
                                break;
                            }
                        }
                        else
                        {
                            // Cancel or closing the dialog leaves dr as something other than OK,
                            // so the save block is skipped and only the cursor is reset.
                            break;
                        }
                    }

                    // Reached only when the loop ended on OK with a recommended action, or on a
                    // non-OK result, which skips everything below.
                    if (dr == DialogResult.OK)
                    {
                        // The wait cursor stays on through the insert, the rebind and any mail,
                        // until the handler resets it.
                        this.Cursor = Cursors.WaitCursor;

                        // FMID is a separate setting from FmeaID. Both are parsed with int.Parse
                        // and passed to the insert, so either one being non-numeric stops the save
                        // in the outer catch.
                        string fmID = Properties.Settings.Default.FMID.ToString();
                        // Free text is converted with ReplaceSingleQuotes_Underscore before the
                        // insert. The grid and dialog convert it back with
                        // ReplaceUnderscore_SingleQuotes when it is shown.
                        string recAct = ReplaceSingleQuotes_Underscore(frmaddaction.txtRecAct.Text.ToString());

                        #region respperson
                        // Starts at 0 so that the placeholder case and any unmatched branch both
                        // store user ID 0.
                        int respPerson = 0;
                        // Compares by reference against the placeholder item at index 0. An
                        // unselected person is stored as user ID 0.
                        if (frmaddaction.cmbRespPerson.SelectedItem == frmaddaction.cmbRespPerson.Items[0])
                            respPerson = 0;
                        else
                        {
                            // A selected person is turned into a user ID with the
                            // Database-specific helper. The connection is closed straight after
                            // each lookup.
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                // The combo shows the converted display name, so it is converted
                                // back to the stored form before the lookup, matching how the team
                                // list was built.
                                respPerson = con.readUserID(ReplaceSingleQuotes_Underscore(frmaddaction.cmbRespPerson.SelectedItem.ToString()));
                                con.CloseConnection();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                // Same lookup on SQL Server, using the stored form of the selected
                                // name.
                                respPerson = sqlcon.readUserID(ReplaceSingleQuotes_Underscore(frmaddaction.cmbRespPerson.SelectedItem.ToString()));
                                sqlcon.CloseConnection();
                            }
                        }
                        #endregion

                        #region targetDate Actiondate
                        // Dates are passed to the insert as strings, not as DateTime values, so
                        // each branch decides the exact text.
                        string targetDate = "";
                        string actionDate = "";
                        // For an entered date, ToShortDateString formats it with the current
                        // culture. The no-date case uses a fixed year/month/day text.
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // An empty text box means no date was entered. A fixed sentinel date
                            // is stored instead. Access uses 1001/01/01. SQL Server uses
                            // 1753/01/01, the lowest value its datetime type accepts.
                            if (frmaddaction.txtTargetDate.Text == "")
                                targetDate = "1001/01/01";
                            else
                                targetDate = frmaddaction.dtpTargetDate.Value.ToShortDateString();
                            // The text box decides whether a date was given. The value itself
                            // comes from the paired date picker.
                            if (frmaddaction.txtActionDate.Text == "")
                                actionDate = "1001/01/01";
                            else
                                actionDate = frmaddaction.dtpActionDate.Value.ToShortDateString();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            // On SQL Server the same emptiness test on the text boxes chooses
                            // between the fixed lowest date and the picker's value.
                            if (frmaddaction.txtTargetDate.Text == "")
                                targetDate = "1753/01/01";
                            else
                                targetDate = frmaddaction.dtpTargetDate.Value.ToShortDateString();
                            // The action date follows the same rule as the target date.
                            if (frmaddaction.txtActionDate.Text == "")
                                actionDate = "1753/01/01";
                            else
                                actionDate = frmaddaction.dtpActionDate.Value.ToShortDateString();
                        }
                        #endregion

                        // Action taken is converted like the recommended action before it is
                        // stored.
                        string actionTaken = ReplaceSingleQuotes_Underscore(frmaddaction.txtActionTaken.Text.ToString());

                        // Ratings were added as boxed ints, so ToString followed by int.Parse
                        // gives the same number back; a selected 7 becomes "7" and then 7.
                        int actionSeverity = 0;
                        // An unselected (placeholder) rating is stored as 0.
                        if (frmaddaction.cmbSeverity.SelectedItem == frmaddaction.cmbSeverity.Items[0])
                            actionSeverity = 0;
                        else
                            actionSeverity = int.Parse(frmaddaction.cmbSeverity.SelectedItem.ToString());

                        // Action occurrence uses the dialog's own cmbOccurance list, which this
                        // handler only resets to its placeholder.
                        int actionOccurance = 0;
                        // The comparison is by reference against the placeholder object at index
                        // 0, so any other selected item counts as a rating.
                        if (frmaddaction.cmbOccurance.SelectedItem == frmaddaction.cmbOccurance.Items[0])
                            actionOccurance = 0;
                        else
                            actionOccurance = int.Parse(frmaddaction.cmbOccurance.SelectedItem.ToString());

                        // Action detection follows the same placeholder-to-0 rule as severity and
                        // occurrence.
                        int actionDetection = 0;
                        // An unselected detection gives 0 and so makes the action RPN below 0.
                        if (frmaddaction.cmbDetection.SelectedItem == frmaddaction.cmbDetection.Items[0])
                            actionDetection = 0;
                        else
                            actionDetection = int.Parse(frmaddaction.cmbDetection.SelectedItem.ToString());

                        // Action RPN is severity × occurrence × detection. For example, 7 × 4 × 3
                        // = 84. If any of the three is unselected, the result is 0.
                        int actionRpn = actionSeverity * actionOccurance * actionDetection;

                        //1 - active action, 0 - completed action
                        int actionStatus = 1;
                        // If neither radio button is checked, the status stays at its initial
                        // value of 1.
                        if (frmaddaction.rdbtnComplete.Checked)
                            actionStatus = 0;
                        else if (frmaddaction.rdbtnActive.Checked)
                            actionStatus = 1;

                        //Data entry
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The last argument is the grid's current row count, so the action goes
                            // after the cause's others.
                            OleDbCommand cmd = con.insertNewAction(int.Parse(causeID), int.Parse(fmeaid), int.Parse(fmID), recAct, respPerson, targetDate, actionTaken, actionDate, actionSeverity, actionOccurance, actionDetection, actionRpn, actionStatus, dgvCauseAction.RowCount);
                            // The affected-row count is not checked. A failed insert only shows up
                            // as an exception, which the outer catch reports.
                            cmd.ExecuteNonQuery();

                            // The Access connection is closed right after the insert, before
                            // CauseBindData reads the grid data again.
                            con.CloseConnection();
                        }
                        else if(Properties.Settings.Default.Database == "SqlDB")
                        { 
                            // The SQL Server insert gets the same fourteen arguments in the same
                            // order, including the grid's current row count.
                            SqlCommand cmd = sqlcon.insertNewAction(int.Parse(causeID), int.Parse(fmeaid), int.Parse(fmID), recAct, respPerson, targetDate, actionTaken, actionDate, actionSeverity, actionOccurance, actionDetection, actionRpn, actionStatus, dgvCauseAction.RowCount);
                            // As on the Access path, only an exception signals a failed insert.
                            cmd.ExecuteNonQuery();

                            sqlcon.CloseConnection();
                        }

                        // Rebinding rebuilds the grid rows. This is why the current cell is set
                        // again below, from the saved cause row position.
                        CauseBindData();

                        // Set the current cell

                        int rownum = showAddedAction(saveposition);
                        // Clears the old selection first, so only the row of the new action ends
                        // up selected.
                        dgvCauseAction.CurrentRow.Selected = false; dgvCauseAction.ClearSelection();
                        // Setting CurrentCell makes the returned row the current row. An
                        // out-of-range rownum throws into the outer catch even though the insert
                        // has already run.
                        dgvCauseAction.CurrentCell = dgvCauseAction.Rows[rownum].Cells[0];

                        // The record is already saved at this point. Anything that fails or
                        // returns early below affects only the e-mail.
                        this.Cursor = Cursors.WaitCursor;
                        //send email if action is active or completed
                        if (frmaddaction.cmbRespPerson.SelectedIndex > 0)
                        {
                            // E-mail goes out only when a responsible person is chosen and the
                            // dialog's chkflag is set.
                            if (frmaddaction.chkflag == true)
                            {
                                #region Active
                                // The dialog's action value decides which mail is sent: "Active"
                                // notifies the responsible person; "Complete" also notifies the
                                // leaders.
                                if (frmaddaction.action == "Active")
                                {
                                    // This inner try keeps mail failures away from the outer
                                    // catch. A send error is logged here and never leads to the
                                    // unable-to-save report.
                                    try
                                    {
                                        // All SMTP values start blank or 0, so an empty settings
                                        // table leaves host and sender empty and triggers the
                                        // configuration message below.
                                        string host = "";
                                        int port = 0;
                                        string frommail = "";
                                        string password = "";
                                        #region SMTP Config
                                        // The body is built as HTML in several steps. The header,
                                        // item and cause tables are appended in that order before
                                        // the footer.
                                        string Body = "";
                                        // The subject is set here and assigned again just before
                                        // sending, with the same text both times.
                                        string subject = "A new task has been assigned to you";
                                        string strmailto = "";
                                        string ssl = "";

                                        // SMTP settings are read from whichever database the
                                        // Database setting names, with the same column names in
                                        // both branches.
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // This reader and its connection are left as they are
                                            // after the loop. The mail path continues on the same
                                            // con object.
                                            OleDbDataReader rdsmtp = con.read_SMTPDtls();

                                            // If several SMTP rows exist, the last one read wins.
                                            while (rdsmtp.Read())
                                            {
                                                // Each row overwrites all five values, so host,
                                                // port, sender, password and SSL flag always come
                                                // from the same row.
                                                host = rdsmtp["fldHost"].ToString();
                                                // A blank or non-numeric fldPort makes
                                                // Convert.ToInt32 throw a FormatException. That
                                                // lands in this branch's catch and is logged, and
                                                // the saved action is kept.
                                                port = Convert.ToInt32(rdsmtp["fldPort"].ToString());
                                                frommail = rdsmtp["fldFromMail"].ToString();
                                                password = rdsmtp["fldpassword"].ToString();
                                                // The SSL flag is kept as text. If the column is
                                                // boolean, ToString gives "True" or "False", which
                                                // the later check compares with.
                                                ssl = rdsmtp["fldSSL"].ToString();
                                            }
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            // The SQL Server SMTP reader is read the same way, row
                                            // by row, with the last row winning.
                                            SqlDataReader rdsmtp = sqlcon.read_SMTPDtls();
                                            while (rdsmtp.Read())
                                            {
                                                host = rdsmtp["fldHost"].ToString();
                                                port = Convert.ToInt32(rdsmtp["fldPort"].ToString());
                                                frommail = rdsmtp["fldFromMail"].ToString();
                                                password = rdsmtp["fldpassword"].ToString();
                                                ssl = rdsmtp["fldSSL"].ToString();
                                            }
                                            // Closed before the recipient lookup opens its own
                                            // reader.
                                            rdsmtp.Close();
                                        }
                                        #endregion SMTP Config
                                        // Mail is abandoned only when both the host and the sender
                                        // are blank. The method returns here, after the save has
                                        // already happened, so the data is kept.
                                        if (host == string.Empty && frommail == string.Empty)
                                        {
                                            // The check needs both host and sender to be blank. If
                                            // only one is blank, sending is still tried, and the
                                            // failure is logged by the catch below.
                                            MessageBox.Show("You have chosen to send the email for the action.\r\nThe e-mail configuration has not been provided, if you want to send the email, please provide the neccessary details in 'Admin-> Email Configuration' menu.\r\nThis does not stop from saving the data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            this.Cursor = Cursors.Default;   
                                            // This return leaves the whole click handler. The grid
                                            // has already been rebound and the new row selected,
                                            // and the cursor was reset on the previous line.
                                            return;
                                        }

                                        // The recipient is reset to empty, so if no e-mail row is
                                        // found, MailMessage below gets an empty address and
                                        // throws into the catch.
                                        strmailto = "";
                                        // Starts at 0. It is replaced by the ID that readUserID
                                        // returns for the dialog's responsible person.
                                        int respuserid = 0;
                                        //get resp person's email
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The responsible person is looked up by the dialog's
                                            // respperson value, converted back to the stored name
                                            // like the combo item used for the saved ID.
                                            respuserid = con.readUserID(ReplaceSingleQuotes_Underscore(frmaddaction.respperson));
                                            // The admin user details for that ID supply the Email
                                            // column used as the only recipient of the assignment
                                            // mail.
                                            OleDbDataReader rdadmin = con.readSpecificAdminUserDtls(respuserid);
                                            // If the user has several matching rows, the last
                                            // e-mail read is used. If the user has none, the
                                            // recipient stays empty.
                                            while (rdadmin.Read())
                                                strmailto = rdadmin["Email"].ToString();
                                            // The user reader is closed before the FMEA header is
                                            // read.
                                            rdadmin.Close();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            // The SQL Server lookup follows the same two steps:
                                            // name to user ID, then user ID to e-mail.
                                            respuserid = sqlcon.readUserID(ReplaceSingleQuotes_Underscore(frmaddaction.respperson));
                                            SqlDataReader rdsadmin = sqlcon.readSpecificAdminUserDtls(respuserid);
                                            while (rdsadmin.Read())
                                                strmailto = rdsadmin["Email"].ToString();
                                            rdsadmin.Close();
                                        }

                                        // These header values stay empty if the FMEA row is not
                                        // found, and the mail is still built with blank header
                                        // cells.
                                        string actionno = "", fmeatype = "", fmeadesc = "", citemprocess = "";
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The header is read by the FmeaID setting, this time
                                            // through named columns rather than column 3.
                                            OleDbDataReader rdfmeadtls = con.readSelectedFMEADetails(Convert.ToInt32(Properties.Settings.Default.FmeaID));
                                            // Only the first row is used here, unlike the rating
                                            // scales, which loop over every returned row.
                                            if (rdfmeadtls.Read())
                                            {
                                                // The FMEA number is read into actionno. This
                                                // handler uses actionno only for the mail header,
                                                // not for the saved action.
                                                actionno = rdfmeadtls["FmeaNo"].ToString();
                                                fmeatype = rdfmeadtls["FmeaType"].ToString();
                                                // Any FMEA type other than "P" is labelled as a
                                                // design FMEA.
                                                if (fmeatype == "P")
                                                    citemprocess = "Process FMEA";
                                                else
                                                    citemprocess = "Design FMEA";
                                                // The description fills the third row of the header
                                                // table.
                                                fmeadesc = rdfmeadtls["FmeaDescription"].ToString();
                                            }
                                            rdfmeadtls.Close();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            // The SQL Server header read takes the first row in
                                            // the same way.
                                            SqlDataReader rdfmeadtls = sqlcon.readSelectedFMEADetails(Convert.ToInt32(Properties.Settings.Default.FmeaID));
                                            if (rdfmeadtls.Read())
                                            {
                                                actionno = rdfmeadtls["FmeaNo"].ToString();
                                                fmeatype = rdfmeadtls["FmeaType"].ToString();
                                                if (fmeatype == "P")
                                                    citemprocess = "Process FMEA";
                                                else
                                                    citemprocess = "Design FMEA";
                                                fmeadesc = rdfmeadtls["FmeaDescription"].ToString();
                                            }
                                            rdfmeadtls.Close();
                                        }
                                        // The mail opens with a bold heading in HTML, because
                                        // IsBodyHtml is set to true before sending.
                                        Body = "<font face='verdana' color='#000000'><b>A new task has been assigned to you. The details are as follows:</b></font><br><br>";
                                        // Values are inserted into the HTML as they are, without
                                        // any encoding, so characters such as < in a description
                                        // reach the mail unchanged.
                                        Body = Body + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr class='bor'> <td width='30%'> FMEA Type </td> <td width='70%'>" + citemprocess + "</td> </tr><tr> <td width='30%'> FMEA No.</td> <td width='70%'>" + actionno + "</td> </tr> <tr> <td width='30%'> FMEA Description </td> <td width='70%'>" + fmeadesc + "</td> </tr> </table><br>";
                                        // The second table is labelled "Process" for a process
                                        // FMEA and "Item" otherwise. The itemprocess, function,
                                        // requirement, failuremode and Max_Severity fields are
                                        // form values that this handler does not set.
                                        if (fmeatype == "P")
                                            Body = Body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Process </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                        else
                                            Body = Body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Item </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";

                                        // Empty fields are shown as "NA" in the mail. This writes
                                        // back to the dialog's fields.
                                        if (frmaddaction.causedes == "") frmaddaction.causedes = "NA";
                                        // Each "NA" replacement is done only when the field is
                                        // exactly empty. A field holding only spaces is sent as it
                                        // is.
                                        if (frmaddaction.causeprevention == "") frmaddaction.causeprevention = "NA";
                                        // The detection control text gets the same empty-to-"NA"
                                        // rule.
                                        if (frmaddaction.causecontrol == "") frmaddaction.causecontrol = "NA";

                                        // An unselected rating reaches the mail as the placeholder
                                        // text and is replaced with "NA".
                                        if (frmaddaction.causeocc == "- Select -") frmaddaction.causeocc = "NA";
                                        // The placeholder text "- Select -" is the value that
                                        // means unrated, so matching it exactly is what turns an
                                        // unrated detection into "NA".
                                        if (frmaddaction.causedetection == "- Select -") frmaddaction.causedetection = "NA";

                                        // Cause RPN is occurrence × detection × highest severity.
                                        // For example, 5 × 3 × 8 = 120. It is "NA" when any factor
                                        // is missing.
                                        if (frmaddaction.causeocc == "NA" || frmaddaction.causedetection == "NA" || Max_Severity == "")
                                            rpn = "NA";
                                        else
                                            rpn = Convert.ToString(Convert.ToInt32(frmaddaction.causeocc) * Convert.ToInt32(frmaddaction.causedetection) * Convert.ToInt32(Max_Severity));

                                        // The target date shown in the mail is the dialog's
                                        // targetdate text, not the string chosen for the database
                                        // above.
                                        if (frmaddaction.targetdate == "") frmaddaction.targetdate = "NA";

                                        // The message is built only after every body value has
                                        // been settled. The body itself is completed after the
                                        // attachment is added.
                                        MailMessage MyMailMessage;
                                        // The MailMessage constructor rejects an empty sender or
                                        // recipient address. Such a failure is caught below and
                                        // logged, and the action stays saved.
                                        MyMailMessage = new MailMessage(frommail, strmailto);

                                        // The logo file must exist in the application folder. If
                                        // it does not, the Attachment constructor throws and the
                                        // mail is not sent, though the save is kept.
                                        Attachment attachment = new Attachment(AppDomain.CurrentDomain.BaseDirectory + "\\FMEA_Logo.png");
                                        // The logo is added as a regular attachment. Its content
                                        // ID is set on the next lines so the body can refer to it.
                                        MyMailMessage.Attachments.Add(attachment);
                                        // This content ID is what the cid: reference in the body
                                        // points to, so the attached logo is shown inline.
                                        String contentID = "test@host";
                                        // The same content ID string is used in all three mail
                                        // builders.
                                        attachment.ContentId = contentID;

                                        // The cause table shows the dialog's cause values after
                                        // the "NA" replacements, with the RPN worked out above and
                                        // the recommended action.
                                        Body = Body + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Cause Description </td> <td width='70%'>" + frmaddaction.causedes + "</td> </tr> <tr> <td width='30%'>Controls Prevention</td> <td width='70%'>" + frmaddaction.causeprevention + "</td> </tr> <tr> <td width='30%'>Occurrence </td> <td width='70%'>" + frmaddaction.causeocc + "</td> </tr> <tr> <td width='30%'>Controls Detection </td> <td width='70%'>" + frmaddaction.causecontrol + "</td> </tr> <tr> <td width='30%'>Detection </td> <td width='70%'>" + frmaddaction.causedetection + "</td> </tr> <tr> <td width='30%'>RPN </td> <td width='70%'>" + rpn + "</td> </tr> <tr> <td width='30%'>Recommended Action </td> <td width='70%'>" + frmaddaction.reccaction + "</td> </tr> <tr> <td width='30%'>Target Date </td> <td width='70%'>" + frmaddaction.targetdate + "</td> </tr> </table><br>";
                                        Body = Body + "<img <img src=\"cid:" + contentID + "\"><br>";
                                        // Version.ToString gives the four-part version of the
                                        // running assembly, so the footer always shows the build
                                        // that sent the mail.
                                        Body = Body + "<font face='verdana' color='#000000'><b>FMEA (ver: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")</b></font><br><br>";
                                        // A fixed small-print note is appended last, after the
                                        // version line.
                                        Body += "<font face='verdana' color='#000000' size='1'>(Note: This is an automatically generated electronic mail from FMEA Executive software. Do not reply to this e-mail in any case.)</font>";
                                        // The subject is set to the same text it was given when
                                        // declared.
                                        subject = "A new task has been assigned to you";

                                        // Subject and body are assigned only once the body string
                                        // is complete.
                                        MyMailMessage.Subject = subject;
                                        MyMailMessage.Body = Body;
                                        // Without this flag the tables and font tags would arrive
                                        // as literal text.
                                        MyMailMessage.IsBodyHtml = true;

                                        //Server
                                        SmtpClient SMTPServer = new SmtpClient();
                                        // The host comes from the last SMTP row read. An empty
                                        // host with a non-empty sender still reaches Send, which
                                        // then fails into the catch.
                                        SMTPServer.Host = host.ToString(); //-- Specifies the Domain Name or IP Address of theSMTP Relay to be used.-//
                                        // A port of -1 leaves SmtpClient on its default port.
                                        if (port != -1)
                                            SMTPServer.Port = port;
                                        // The credentials use the sender address as the user name,
                                        // so the account that logs in to the server is always the
                                        // From address.
                                        NetworkCredential credentials = new NetworkCredential();
                                        // The user name is the configured sender address, exactly
                                        // as stored.
                                        credentials.UserName = frommail.ToString();
                                        credentials.Password = password.ToString();
                                        // Default credentials are switched off so that the
                                        // configured sender account and password are used to log
                                        // in.
                                        SMTPServer.UseDefaultCredentials = false;
                                        // The credentials are assigned after UseDefaultCredentials
                                        // is turned off, so they are the ones the client uses.
                                        SMTPServer.Credentials = credentials;
                                        // SSL is turned on only when the stored flag reads exactly
                                        // "True".
                                        if (ssl == "True") SMTPServer.EnableSsl = true;
                                        // Network delivery sends the message directly to the
                                        // configured SMTP host.
                                        SMTPServer.DeliveryMethod = SmtpDeliveryMethod.Network;
                                        // This is a synchronous send, so the UI waits until the
                                        // server accepts or rejects the message.
                                        SMTPServer.Send(MyMailMessage);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Send failures are shown to the user and appended to
                                        // Emaillog.txt in the application folder. Each entry is a
                                        // timestamp and the message, separated by a tab. The saved
                                        // action is not affected.
                                        this.Cursor = Cursors.Default;
                                        // The raw exception message is shown without a title or
                                        // icon, unlike the handler's other messages.
                                        MessageBox.Show(ex.Message);
                                        // The log is opened per failure and closed straight after
                                        // writing, so nothing stays open between attempts.
                                        FileStream objStream;
                                        // The log sits next to the executable, in the same base
                                        // directory as the logo file.
                                        string strlogfilepath = AppDomain.CurrentDomain.BaseDirectory + "Emaillog.txt";
                                        // FileMode.Append needs an existing file to extend, while
                                        // Create starts a new one.
                                        if (File.Exists(strlogfilepath))
                                        {
                                            // Append moves to the end of the existing file, so
                                            // earlier entries are kept.
                                            objStream = new FileStream(strlogfilepath, FileMode.Append);
                                        }
                                        else
                                        {
                                            // The first failure creates the file.
                                            objStream = new FileStream(strlogfilepath, FileMode.Create);
                                        }
                                        // The writer wraps the stream, so flushing the writer
                                        // before closing the stream is what gets the line into the
                                        // file.
                                        StreamWriter objSW = new StreamWriter(objStream);
                                        // DateTime.Now.ToString uses the current culture's format,
                                        // so the timestamp layout depends on the machine's
                                        // regional settings.
                                        objSW.WriteLine(DateTime.Now.ToString() + "\t" + ex.Message);
                                        objSW.Flush();
                                        objStream.Flush();
                                        // Only the stream is closed. The writer's text was already
                                        // flushed to it on the lines above.
                                        objStream.Close();
                                    }
                                }
                                #endregion
                                #region Completed
                                // The completion mail goes to the responsible person and to every
                                // leader of this FMEA.
                                if (frmaddaction.action == "Complete")
                                {
                                    // This separate try covers the completion mails. A failure in
                                    // the active branch does not stop this check, though both
                                    // branches can never apply to the same action value.
                                    try
                                    {
                                        // String and string are the same type, so these locals
                                        // behave exactly like those of the active-action branch.
                                        String host = "";
                                        int port = 0;
                                        String frommail = "";
                                        String password = "";
                                        #region SMTP Config
                                        // strBody and subject are reset to new text for each
                                        // recipient in the loop below.
                                        string strBody = "";
                                        string subject = "";
                                        string strmailto = "";
                                        string ssl = "";
                                        // The SMTP settings are read again, using the same rules
                                        // as for the active-action mail.
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The SMTP row is read through con when Database is
                                            // "AccessDB", with the last row winning as before.
                                            OleDbDataReader rdsmtp = con.read_SMTPDtls();
                                            while (rdsmtp.Read())
                                            {
                                                host = rdsmtp["fldHost"].ToString();
                                                port = Convert.ToInt32(rdsmtp["fldPort"].ToString());
                                                frommail = rdsmtp["fldFromMail"].ToString();
                                                password = rdsmtp["fldpassword"].ToString();
                                                ssl = rdsmtp["fldSSL"].ToString();
                                            }
                                            // In this branch the Access SMTP reader is closed
                                            // before the FMEA header is read.
                                            rdsmtp.Close();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            // The SQL Server SMTP settings are read as in the
                                            // active-action branch.
                                            SqlDataReader rdsmtp = sqlcon.read_SMTPDtls();

                                            while (rdsmtp.Read())
                                            {
                                                host = rdsmtp["fldHost"].ToString();
                                                port = Convert.ToInt32(rdsmtp["fldPort"].ToString());
                                                frommail = rdsmtp["fldFromMail"].ToString();
                                                password = rdsmtp["fldpassword"].ToString();
                                                ssl = rdsmtp["fldSSL"].ToString();
                                            }
                                            rdsmtp.Close();
                                        }
                                        #endregion SMTP Config
                                        // The same both-blank check as in the active branch: the
                                        // handler returns and the already saved action stays.
                                        if (host == string.Empty && frommail == string.Empty)
                                        {
                                            MessageBox.Show("You have chosen to send the email for the action.\r\nThe e-mail configuration has not been provided, if you want to send the email, please provide the neccessary details in 'Admin-> Email Configuration' menu.\r\nThis does not stop from saving the data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            this.Cursor = Cursors.Default;
                                            // This return leaves the handler before any completion
                                            // mail is built.
                                            return;
                                        }
                                        // actionno and fmeaID stay at "" and 0 if the FMEA row is
                                        // not found. With 0, the core-team lookup finds no leaders
                                        // to add.
                                        String actionno = "";
                                        // The database row's ID is used for the core team, while
                                        // the settings ID was used to find that row.
                                        int fmeaID = 0;
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            OleDbDataReader rdfmeadtls = con.readSelectedFMEADetails(Convert.ToInt32(Properties.Settings.Default.FmeaID));
                                            // Only the first row is read, taking the number and
                                            // the ID from the same row.
                                            if (rdfmeadtls.Read())
                                            {
                                                actionno = rdfmeadtls["FmeaNo"].ToString();
                                                // The FMEA ID read from the database row is used to
                                                // find the core team.
                                                fmeaID = Convert.ToInt32(rdfmeadtls["FmeaID"].ToString());
                                            }

                                            // Closed before the recipient lists are built.
                                            rdfmeadtls.Close();
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            SqlDataReader rdfmeadtls = sqlcon.readSelectedFMEADetails(Convert.ToInt32(Properties.Settings.Default.FmeaID));
                                            if (rdfmeadtls.Read())
                                            {
                                                actionno = rdfmeadtls["FmeaNo"].ToString();
                                                fmeaID = Convert.ToInt32(rdfmeadtls["FmeaID"].ToString());
                                            }
                                            rdfmeadtls.Close();
                                        }

                                        //ArrayList for storing the e-mail addresses of the responsible person and the leaders of the current FMEA.
                                        ArrayList ArrUserID = new ArrayList(); ;
                                        //ArrayList for Leader and Co-Leader
                                        ArrayList LeaderUserID = new ArrayList(); ;
                                        //get resp person email
                                        int respID = 0;
                                        // Recipients are collected in order: the responsible
                                        // person's address first, then leaders' addresses not
                                        // already in the list.
                                        if (Properties.Settings.Default.Database == "AccessDB")
                                        {
                                            // The responsible person is resolved by the dialog's
                                            // respperson value, converted to the stored form, as
                                            // for the assignment mail.
                                            respID = con.readUserID(ReplaceSingleQuotes_Underscore(frmaddaction.respperson));
                                            // Every e-mail row for the responsible person is added
                                            // without a duplicate check, so these always come
                                            // first in ArrUserID.
                                            OleDbDataReader rdadmin = con.readSpecificAdminUserDtls(respID);
                                            // If the responsible person has no e-mail row, nothing
                                            // is added here and the first leader becomes index 0.
                                            while (rdadmin.Read())
                                                ArrUserID.Add(rdadmin["Email"].ToString());

                                            // The core team is read by the FMEA ID taken from the
                                            // header row.
                                            OleDbDataReader rdcore = con.readCoreTeam(Convert.ToInt32(fmeaID));
                                            while (rdcore.Read())
                                            {
                                                // Only core-team members whose role is "O" are
                                                // treated as leaders.
                                                if (rdcore["Role"].ToString() == "O")
                                                    LeaderUserID.Add(rdcore["UserID"].ToString());
                                            }
                                            // Leaders are looked up one at a time in core-team
                                            // order, and each lookup opens its own user-details
                                            // reader.
                                            for (int i = 0; i < LeaderUserID.Count; i++)
                                            {
                                                // UserID was stored as a string in LeaderUserID, so
                                                // it is converted back to int for the lookup. A
                                                // non-numeric ID throws into the catch below.
                                                OleDbDataReader rdleader = con.readSpecificAdminUserDtls(Convert.ToInt32(LeaderUserID[i]));
                                                while (rdleader.Read())
                                                {
                                                    // A leader whose address is already in the list is
                                                    // skipped. A responsible person who is also a leader
                                                    // therefore gets only one mail.
                                                    if (!ArrUserID.Contains(rdleader["Email"].ToString()))
                                                        ArrUserID.Add(rdleader["Email"].ToString());
                                                }
                                            }
                                        }
                                        else if (Properties.Settings.Default.Database == "SqlDB")
                                        {
                                            // The SQL Server branch builds the same two lists in
                                            // the same order.
                                            respID = sqlcon.readUserID(ReplaceSingleQuotes_Underscore(frmaddaction.respperson));
                                            // The responsible person's addresses go in first, so
                                            // index 0 is the responsible person whenever an
                                            // address exists.
                                            SqlDataReader rdadmin = sqlcon.readSpecificAdminUserDtls(respID);
                                            while (rdadmin.Read())
                                                ArrUserID.Add(rdadmin["Email"].ToString());
                                            // Closed before the core-team reader is opened on the
                                            // same SQL connection object.
                                            rdadmin.Close();

                                            // The core team of the FMEA found in the header read.
                                            SqlDataReader rdcore = sqlcon.readCoreTeam(Convert.ToInt32(fmeaID));
                                            while (rdcore.Read())
                                            {
                                                if (rdcore["Role"].ToString() == "O")
                                                    LeaderUserID.Add(rdcore["UserID"].ToString());
                                            }
                                            // Closed before the leaders' details are read, so only
                                            // one reader is open at a time on this path.
                                            rdcore.Close();

                                            // Each leader ID leads to a separate user-details
                                            // read, and each reader is closed inside the loop.
                                            for (int i = 0; i < LeaderUserID.Count; i++)
                                            {
                                                // The leader's user ID is converted from the string
                                                // kept in LeaderUserID.
                                                SqlDataReader rdleader = sqlcon.readSpecificAdminUserDtls(Convert.ToInt32(LeaderUserID[i]));
                                                while (rdleader.Read())
                                                {
                                                    if (!ArrUserID.Contains(rdleader["Email"].ToString()))
                                                        ArrUserID.Add(rdleader["Email"].ToString());
                                                }
                                                // Each leader's reader is closed before the next
                                                // leader is looked up.
                                                rdleader.Close();
                                            }
                                        }
                                        // Each recipient gets a separate message. Index 0 gets the
                                        // "You have completed" wording; everyone else gets the
                                        // "<name> has completed" wording. If the responsible
                                        // person has no e-mail row, the first leader takes index
                                        // 0.
                                        for (int i = 0; i < ArrUserID.Count; i++)
                                        {
                                            // Only the first address gets the "You have completed"
                                            // wording. The branches differ only in the heading and
                                            // the subject.
                                            if (i == 0)
                                            {
                                                // The recipient is the address at this index. One
                                                // message goes to one address.
                                                strmailto = ArrUserID[i].ToString();
                                                // The number is cleared and read again, so a failed
                                                // header read leaves it blank instead of keeping the
                                                // previous value.
                                                actionno = "";
                                                // These header values are local to the branch and
                                                // rebuilt each time.
                                                string fmeatype = "", fmeadesc = "", citemprocess = "";

                                                // The FMEA header is read again for each recipient,
                                                // so every message carries the same header values.
                                                if (Properties.Settings.Default.Database == "AccessDB")
                                                {
                                                    OleDbDataReader rdfmeadtls = con.readSelectedFMEADetails(Convert.ToInt32(Properties.Settings.Default.FmeaID));
                                                    if (rdfmeadtls.Read())
                                                    {
                                                        actionno = rdfmeadtls["FmeaNo"].ToString();
                                                        fmeatype = rdfmeadtls["FmeaType"].ToString();
                                                        if (fmeatype == "P")
                                                            citemprocess = "Process FMEA";
                                                        else
                                                            citemprocess = "Design FMEA";
                                                        fmeadesc = rdfmeadtls["FmeaDescription"].ToString();
                                                    }
                                                    rdfmeadtls.Close();
                                                }
                                                else if (Properties.Settings.Default.Database == "SqlDB")
                                                {
                                                    SqlDataReader rdfmeadtls = sqlcon.readSelectedFMEADetails(Convert.ToInt32(Properties.Settings.Default.FmeaID));
                                                    if (rdfmeadtls.Read())
                                                    {
                                                        actionno = rdfmeadtls["FmeaNo"].ToString();
                                                        fmeatype = rdfmeadtls["FmeaType"].ToString();
                                                        if (fmeatype == "P")
                                                            citemprocess = "Process FMEA";
                                                        else
                                                            citemprocess = "Design FMEA";
                                                        fmeadesc = rdfmeadtls["FmeaDescription"].ToString();
                                                    }
                                                    rdfmeadtls.Close();
                                                }
                                                // strBody is replaced here instead of appended to,
                                                // so each recipient's body starts fresh.
                                                strBody = "<font face='verdana' color='#000000'><b>You have completed a task.The details are as follows:</b></font><br><br>";
                                                // The header table has the same layout as in the
                                                // assignment mail.
                                                strBody = strBody + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr class='bor'> <td width='30%'> FMEA Type </td> <td width='70%'>" + citemprocess + "</td> </tr><tr> <td width='30%'> FMEA No.</td> <td width='70%'>" + actionno + "</td> </tr> <tr> <td width='30%'> FMEA Description </td> <td width='70%'>" + fmeadesc + "</td> </tr> </table><br>";
                                                if (fmeatype == "P")
                                                    strBody = strBody + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Process </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                                else
                                                    strBody = strBody + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Item </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                                // Once a field has become "NA", later recipients see
                                                // "NA" too, because the dialog's field itself was
                                                // overwritten.
                                                if (frmaddaction.causedes == "") frmaddaction.causedes = "NA";
                                                if (frmaddaction.causeprevention == "") frmaddaction.causeprevention = "NA";
                                                if (frmaddaction.causecontrol == "") frmaddaction.causecontrol = "NA";
                                                if (frmaddaction.causeocc == "- Select -") frmaddaction.causeocc = "NA";
                                                if (frmaddaction.causedetection == "- Select -") frmaddaction.causedetection = "NA";

                                                // The cause RPN uses the form's Max_Severity. An
                                                // empty Max_Severity gives "NA", and a non-numeric
                                                // one throws into the catch.
                                                if (frmaddaction.causeocc == "NA" || frmaddaction.causedetection == "NA" || Max_Severity == "")
                                                    rpn = "NA";
                                                else
                                                    rpn = Convert.ToString(Convert.ToInt32(frmaddaction.causeocc) * Convert.ToInt32(frmaddaction.causedetection) * Convert.ToInt32(Max_Severity));

                                                // The target date gets "NA" when empty, as in the
                                                // assignment mail.
                                                if (frmaddaction.targetdate == "") frmaddaction.targetdate = "NA";
                                                // The completion mail also reports the action taken,
                                                // so an empty value gets "NA".
                                                if (frmaddaction.actiontaken == "") frmaddaction.actiontaken = "NA";
                                                // The action RPN exists only in completion mails and
                                                // is worked out again for each recipient from the
                                                // dialog's action ratings.
                                                string actionrpn = "";
                                                // Each of the action's three ratings arrives as
                                                // text, with the placeholder text meaning unrated.
                                                if (frmaddaction.actiondet == "- Select -") frmaddaction.actiondet = "NA";
                                                if (frmaddaction.actionocc == "- Select -") frmaddaction.actionocc = "NA";
                                                if (frmaddaction.actionsev == "- Select -") frmaddaction.actionsev = "NA";
                                                // Action RPN is detection × occurrence × severity of
                                                // the completed action, for example 2 × 3 × 4 = 24.
                                                // It is "NA" if any of the three was unselected.
                                                if (frmaddaction.actiondet == "NA" || frmaddaction.actionocc == "NA" || frmaddaction.actionsev == "NA")
                                                    actionrpn = "NA";
                                                else
                                                    actionrpn = Convert.ToString(Convert.ToInt32(frmaddaction.actiondet) * Convert.ToInt32(frmaddaction.actionocc) * Convert.ToInt32(frmaddaction.actionsev));

                                                // A new MailMessage, with its own attachment and
                                                // body, is created for each recipient.
                                                MailMessage MyMailMessage;
                                                // The sender is the configured From address. An
                                                // empty recipient string makes this throw, and the
                                                // catch stops any further recipients.
                                                MyMailMessage = new MailMessage(frommail, strmailto);
                                                // The logo file is read again for every message. A
                                                // missing file fails on the first recipient.
                                                Attachment attachment = new Attachment(AppDomain.CurrentDomain.BaseDirectory + "\\FMEA_Logo.png");
                                                MyMailMessage.Attachments.Add(attachment);
                                                String contentID = "test@host";
                                                attachment.ContentId = contentID;
                                                // The cause table is the same as in the assignment
                                                // mail.
                                                strBody = strBody + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Cause Description </td> <td width='70%'>" + frmaddaction.causedes + "</td> </tr> <tr> <td width='30%'>Controls Prevention</td> <td width='70%'>" + frmaddaction.causeprevention + "</td> </tr> <tr> <td width='30%'>Occurrence </td> <td width='70%'>" + frmaddaction.causeocc + "</td> </tr> <tr> <td width='30%'>Controls Detection </td> <td width='70%'>" + frmaddaction.causecontrol + "</td> </tr> <tr> <td width='30%'>Detection </td> <td width='70%'>" + frmaddaction.causedetection + "</td> </tr> <tr> <td width='30%'>RPN </td> <td width='70%'>" + rpn + "</td> </tr> <tr> <td width='30%'>Recommended Action </td> <td width='70%'>" + frmaddaction.reccaction + "</td> </tr> <tr> <td width='30%'>Target Date </td> <td width='70%'>" + frmaddaction.targetdate + "</td> </tr> </table><br>";
                                                // The action table adds action taken, the completion
                                                // date, the action's three ratings and the action
                                                // RPN.
                                                strBody = strBody + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Action Taken </td> <td width='70%'>" + frmaddaction.actiontaken + "</td> </tr> <tr> <td width='30%'>Completion Date </td> <td width='70%'>" + frmaddaction.completiondate + "</td> </tr> <tr> <td width='30%'>Severity</td> <td width='70%'>" + frmaddaction.actionsev + "</td> </tr> <tr> <td width='30%'>Occurance</td> <td width='70%'>" + frmaddaction.actionocc + "</td> </tr> <tr> <td width='30%'>Detection</td> <td width='70%'>" + frmaddaction.actiondet + "</td> </tr> <tr> <td width='30%'>RPN</td> <td width='70%'>" + actionrpn + "</td> </tr></table><br>";
                                                strBody = strBody + "<img <img src=\"cid:" + contentID + "\"><br>";
                                                strBody = strBody + "<font face='verdana' color='#000000'><b>FMEA (ver: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")</b></font><br><br>";
                                                strBody += "<font face='verdana' color='#000000' size='1'>(Note: This is an automatically generated electronic mail from FMEA Executive software. Do not reply to this e-mail in any case.)</font>";
                                                // The completer gets a fixed subject, while leaders
                                                // get one that includes the responsible person's
                                                // name.
                                                subject = "You have completed a task.";
                                                // Subject and body are set on this recipient's
                                                // message only.
                                                MyMailMessage.Subject = subject;
                                                MyMailMessage.Body = strBody;
                                                MyMailMessage.IsBodyHtml = true;

                                                //Server
                                                SmtpClient SMTPServer = new SmtpClient();
                                                // A new SmtpClient is set up for each recipient from
                                                // the same SMTP values.
                                                SMTPServer.Host = host.ToString(); //-- Specifies the Domain Name or IP Address of theSMTP Relay to be used.-//
                                                if (port != -1)
                                                    SMTPServer.Port = port;
                                                NetworkCredential credentials = new NetworkCredential();
                                                credentials.UserName = frommail.ToString();
                                                credentials.Password = password.ToString();
                                                // The configured account is used instead of the
                                                // Windows login.
                                                SMTPServer.UseDefaultCredentials = false;
                                                SMTPServer.Credentials = credentials;
                                                if (ssl == "True") SMTPServer.EnableSsl = true;
                                                // Each recipient's message is sent on its own. If
                                                // one send throws, the recipients after it are not
                                                // mailed.
                                                SMTPServer.Send(MyMailMessage);
                                            }
                                            else
                                            {
                                                // Every leader address after index 0 is handled
                                                // here, one message per address.
                                                strmailto = ArrUserID[i].ToString();
                                                // The header is read again for each leader.
                                                actionno = "";
                                                string fmeatype = "", fmeadesc = "", citemprocess = "";
                                                if (Properties.Settings.Default.Database == "AccessDB")
                                                {
                                                    OleDbDataReader rdfmeadtls = con.readSelectedFMEADetails(Convert.ToInt32(Properties.Settings.Default.FmeaID));
                                                    if (rdfmeadtls.Read())
                                                    {
                                                        actionno = rdfmeadtls["FmeaNo"].ToString();
                                                        fmeatype = rdfmeadtls["FmeaType"].ToString();
                                                        if (fmeatype == "P")
                                                            citemprocess = "Process FMEA";
                                                        else
                                                            citemprocess = "Design FMEA";
                                                        fmeadesc = rdfmeadtls["FmeaDescription"].ToString();
                                                    }
                                                    rdfmeadtls.Close();
                                                }
                                                else if (Properties.Settings.Default.Database == "SqlDB")
                                                {
                                                    SqlDataReader rdfmeadtls = sqlcon.readSelectedFMEADetails(Convert.ToInt32(Properties.Settings.Default.FmeaID));
                                                    if (rdfmeadtls.Read())
                                                    {
                                                        actionno = rdfmeadtls["FmeaNo"].ToString();
                                                        fmeatype = rdfmeadtls["FmeaType"].ToString();
                                                        if (fmeatype == "P")
                                                            citemprocess = "Process FMEA";
                                                        else
                                                            citemprocess = "Design FMEA";
                                                        fmeadesc = rdfmeadtls["FmeaDescription"].ToString();
                                                    }
                                                    rdfmeadtls.Close();
                                                }
                                                // Leaders see the responsible person's name in both
                                                // the heading and the subject.
                                                strBody = "<font face='verdana' color='#000000'><b>" + frmaddaction.respperson.ToString() + " has completed a task.The details are as follows:</b></font><br><br>";
                                                // The header table shown to leaders matches the one
                                                // the completer receives.
                                                strBody = strBody + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr class='bor'> <td width='30%'> FMEA Type </td> <td width='70%'>" + citemprocess + "</td> </tr><tr> <td width='30%'> FMEA No.</td> <td width='70%'>" + actionno + "</td> </tr> <tr> <td width='30%'> FMEA Description </td> <td width='70%'>" + fmeadesc + "</td> </tr> </table><br>";
                                                if (fmeatype == "P")
                                                    strBody = strBody + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Process </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                                else
                                                    strBody = strBody + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Item </td> <td width='70%'>" + itemprocess + "</td> </tr> <tr> <td width='30%'> Function </td> <td width='70%'>" + function + "</td> </tr> <tr> <td width='30%'> Requirement </td> <td width='70%'>" + requirement + "</td> </tr> <tr> <td width='30%'> Failure Mode </td> <td width='70%'>" + failuremode + "</td> </tr> <tr> <td width='30%'> Highest Severity </td> <td width='70%'>" + Max_Severity + "</td> </tr> </table><br>";
                                                // The empty-to-"NA" replacements run again, but have
                                                // no further effect once the first recipient's pass
                                                // has changed the fields.
                                                if (frmaddaction.causedes == "") frmaddaction.causedes = "NA";
                                                if (frmaddaction.causeprevention == "") frmaddaction.causeprevention = "NA";
                                                if (frmaddaction.causecontrol == "") frmaddaction.causecontrol = "NA";
                                                if (frmaddaction.causeocc == "- Select -") frmaddaction.causeocc = "NA";
                                                if (frmaddaction.causedetection == "- Select -") frmaddaction.causedetection = "NA";

                                                // The cause RPN is worked out again with the same
                                                // inputs, so every recipient sees the same value.
                                                if (frmaddaction.causeocc == "NA" || frmaddaction.causedetection == "NA" || Max_Severity == "")
                                                    rpn = "NA";
                                                else
                                                    rpn = Convert.ToString(Convert.ToInt32(frmaddaction.causeocc) * Convert.ToInt32(frmaddaction.causedetection) * Convert.ToInt32(Max_Severity));

                                                // The target date and the action taken get the same
                                                // "NA" rule as in the first recipient's message.
                                                if (frmaddaction.targetdate == "") frmaddaction.targetdate = "NA";
                                                if (frmaddaction.actiontaken == "") frmaddaction.actiontaken = "NA";
                                                string actionrpn = "";
                                                if (frmaddaction.actiondet == "- Select -") frmaddaction.actiondet = "NA";
                                                if (frmaddaction.actionocc == "- Select -") frmaddaction.actionocc = "NA";
                                                if (frmaddaction.actionsev == "- Select -") frmaddaction.actionsev = "NA";
                                                // An action rated, for example, with detection 2,
                                                // occurrence 5 and severity 6 shows an RPN of 60 to
                                                // every leader.
                                                if (frmaddaction.actiondet == "NA" || frmaddaction.actionocc == "NA" || frmaddaction.actionsev == "NA")
                                                    actionrpn = "NA";
                                                else
                                                    actionrpn = Convert.ToString(Convert.ToInt32(frmaddaction.actiondet) * Convert.ToInt32(frmaddaction.actionocc) * Convert.ToInt32(frmaddaction.actionsev));

                                                // A separate message object is built for each
                                                // leader.
                                                MailMessage MyMailMessage;
                                                // A blank leader address stops the loop here, and
                                                // the leaders after it are not mailed.
                                                MyMailMessage = new MailMessage(frommail, strmailto);
                                                Attachment attachment = new Attachment(AppDomain.CurrentDomain.BaseDirectory + "\\FMEA_Logo.png");
                                                MyMailMessage.Attachments.Add(attachment);
                                                String contentID = "test@host";
                                                attachment.ContentId = contentID;
                                                // The cause table is identical to the one sent at
                                                // index 0.
                                                strBody = strBody + " <table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Cause Description </td> <td width='70%'>" + frmaddaction.causedes + "</td> </tr> <tr> <td width='30%'>Controls Prevention</td> <td width='70%'>" + frmaddaction.causeprevention + "</td> </tr> <tr> <td width='30%'>Occurrence </td> <td width='70%'>" + frmaddaction.causeocc + "</td> </tr> <tr> <td width='30%'>Controls Detection </td> <td width='70%'>" + frmaddaction.causecontrol + "</td> </tr> <tr> <td width='30%'>Detection </td> <td width='70%'>" + frmaddaction.causedetection + "</td> </tr> <tr> <td width='30%'>RPN </td> <td width='70%'>" + rpn + "</td> </tr> <tr> <td width='30%'>Recommended Action </td> <td width='70%'>" + frmaddaction.reccaction + "</td> </tr> <tr> <td width='30%'>Target Date </td> <td width='70%'>" + frmaddaction.targetdate + "</td> </tr> </table><br>";
                                                // The action table is also identical, so leaders see
                                                // the same completion details as the responsible
                                                // person.
                                                strBody = strBody + "<table width='80%' border='1' cellpadding='0' cellspacing='0'> <tr> <td width='30%'> Action Taken </td> <td width='70%'>" + frmaddaction.actiontaken + "</td> </tr> <tr> <td width='30%'>Completion Date </td> <td width='70%'>" + frmaddaction.completiondate + "</td> </tr> <tr> <td width='30%'>Severity</td> <td width='70%'>" + frmaddaction.actionsev + "</td> </tr> <tr> <td width='30%'>Occurance</td> <td width='70%'>" + frmaddaction.actionocc + "</td> </tr> <tr> <td width='30%'>Detection</td> <td width='70%'>" + frmaddaction.actiondet + "</td> </tr> <tr> <td width='30%'>RPN</td> <td width='70%'>" + actionrpn + "</td> </tr></table><br>";
                                                strBody = strBody + "<img <img src=\"cid:" + contentID + "\"><br>";
                                                strBody = strBody + "<font face='verdana' color='#000000'><b>FMEA (ver: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")</b></font><br><br>";
                                                strBody += "<font face='verdana' color='#000000' size='1'>(Note: This is an automatically generated electronic mail from FMEA Executive software. Do not reply to this e-mail in any case.)</font>";
                                                // If respperson is null, ToString throws here and
                                                // the catch ends the remaining mail.
                                                subject = frmaddaction.respperson.ToString() + " has completed a task.";
                                                MyMailMessage.Subject = subject;
                                                MyMailMessage.Body = strBody;
                                                MyMailMessage.IsBodyHtml = true;

                                                //Server
                                                SmtpClient SMTPServer = new SmtpClient();
                                                // The host comes from the SMTP row read once before
                                                // the loop.
                                                SMTPServer.Host = host.ToString(); //-- Specifies the Domain Name or IP Address of theSMTP Relay to be used.-//
                                                if (port != -1)
                                                    SMTPServer.Port = port;
                                                NetworkCredential credentials = new NetworkCredential();
                                                credentials.UserName = frommail.ToString();
                                                credentials.Password = password.ToString();
                                                SMTPServer.UseDefaultCredentials = false;
                                                SMTPServer.Credentials = credentials;
                                                if (ssl == "True") SMTPServer.EnableSsl = true;
                                                // Sent synchronously. A failure here skips every
                                                // later recipient and goes to the catch below.
                                                SMTPServer.Send(MyMailMessage);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Failures in the completion mail are logged the same way
                                        // as failures in the active-action mail.
                                        MessageBox.Show(ex.Message);
                                        // Failures in the completion mail are written to the same
                                        // Emaillog.txt file as failures in the assignment mail.
                                        FileStream objStream;
                                        string strlogfilepath = AppDomain.CurrentDomain.BaseDirectory + "Emaillog.txt";
                                        // The file is appended to if it exists and created
                                        // otherwise.
                                        if (File.Exists(strlogfilepath))
                                        {
                                            objStream = new FileStream(strlogfilepath, FileMode.Append);
                                        }
                                        else
                                        {
                                            objStream = new FileStream(strlogfilepath, FileMode.Create);
                                        }
                                        // The writer wraps the log stream, and the line is flushed
                                        // before the stream is closed.
                                        StreamWriter objSW = new StreamWriter(objStream);
                                        // Each entry is one line: a culture-formatted timestamp, a
                                        // tab, then the exception message.
                                        objSW.WriteLine(DateTime.Now.ToString() + "\t" + ex.Message);
                                        objSW.Flush();
                                        objStream.Flush();
                                        // The cursor is not reset here. It is reset at the end of
                                        // the selected-row branch, which runs after this catch.
                                        objStream.Close();
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    // Reached after a save with or without mail, and after a cancelled dialog. The
                    // early returns for missing mail settings reset the cursor themselves.
                    this.Cursor = Cursors.Default;
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    // An action needs a cause to attach to, so nothing is opened without a
                    // selected row.
                    MessageBox.Show("Please select a Cause to add new Action.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    
                }

            }
            catch (Exception ex)
            {
                // Reset first, because the failure may have happened after the wait cursor was
                // set.
                this.Cursor = Cursors.Default;
                // Called on any exception caught by this handler before the error is reported.
                removemasterentry();
                // The exception text comes first, followed by the fixed suffix; a FormatException
                // from an int.Parse call, for example, is shown as its own message plus " Unable
                // to save data."
                MessageBox.Show(ex.Message + " Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

    }
    
}

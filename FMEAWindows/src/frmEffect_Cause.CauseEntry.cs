/*
 * Lets the user add, edit and delete causes, with an optional first action, for the current
 * failure mode shown in the dgvCauseAction grid, and sends double-clicks on that grid to the cause
 * or action editor. The three toolbar handlers choose their data calls by the Database setting:
 * "AccessDB" goes through con with OLE DB types, "SqlDB" goes through sqlcon with SqlClient types,
 * and any other value skips every data call. The FMEA comes from the FmeaID setting and the
 * failure mode from FMID, and both are parsed with int.Parse wherever they are used. Each read or
 * write is followed by CloseConnection on the same object, and each write is followed by
 * CauseBindData. An exception in a toolbar handler is caught there, removemasterentry is called
 * and a generic save-error message is shown.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace FMEAWindows
{
    public partial class frmEffect_Cause : Form
    {
        #region Cause Data Entry

        /// <summary>
        /// Adds a cause in one pass: it fills the dialog's rank lists, shows the dialog until it is
        /// cancelled or returns OK with a cause description, then writes the cause. If a
        /// recommended action was typed, it also writes an action tied to the new cause.
        /// CauseBindData runs first, so dgvCauseAction.RowCount, which is passed to insertNewCause
        /// later, is read from a freshly bound grid.
        /// </summary>
        private void tsbtnAddCause_Click(object sender, EventArgs e)
        {
            try
            {
                dgvCauseAction.Visible = true;
                CauseBindData();
                // FmeaID is read once and reused for the type lookup, the core-team list and the
                // action insert.
                string selFmeaID = Properties.Settings.Default.FmeaID.ToString();

                // The same dialog instance is reused on every pass of the retry loop below, so
                // values the user typed survive a failed check.
                frmAdd_EditCauseAction formAddNewCause = new frmAdd_EditCauseAction(IscloudLogin);
                formAddNewCause.Text = "Add New Cause & Action";
                
                // The Access path reads the FMEA details with a live reader and opens the rank
                // readers while that reader is still open.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dtrSType = con.readSelectedFMEADetails(int.Parse(selFmeaID));
                    // If the details query returns several rows, each matching row clears and
                    // refills the lists, so the last "D" or "P" row decides their content. If it
                    // returns no rows, the lists keep whatever items the dialog was built with.
                    while (dtrSType.Read())
                    {
                        // Column 3 of the details row holds the FMEA type. "D" fills the cause
                        // occurrence and detection lists from the design tables, "P" fills them
                        // from the process tables, and any other value leaves both lists
                        // untouched.
                        if (dtrSType.GetValue(3).ToString() == "D")
                        {
                            //Populate Occurance from Design Occurance
                            OleDbDataReader dtrCOccuranceDesign = con.readDesignOccurrence();
                            // Each list is rebuilt from scratch with "- Select -" at index 0. The
                            // save code later treats index 0 as no rank and stores 0.
                            formAddNewCause.cmbCOccurance.Items.Clear();
                            formAddNewCause.cmbCOccurance.Items.Add("- Select -");
                            while (dtrCOccuranceDesign.Read())
                            {
                                // A row is listed only when its checkYN text equals "true"
                                // exactly. Design occurrence reads the "Rank" column, while the
                                // other three lists read "Rating". Values go in as boxed ints, so
                                // the edit handler's Contains and SelectedItem checks match them
                                // by value.
                                if (dtrCOccuranceDesign["checkYN"].ToString() == "true")
                                { formAddNewCause.cmbCOccurance.Items.Add(Convert.ToInt32(dtrCOccuranceDesign["Rank"])); }
                            }
                            // Each rank reader is closed before the next one opens, so only one
                            // rank reader is open at a time on top of the details reader.
                            dtrCOccuranceDesign.Close();

                            //Populate Detection from Design Detection
                            OleDbDataReader dtrCDetectionDesign = con.readDesignDetection();
                            // The detection list is rebuilt the same way, independently of the
                            // occurrence list.
                            formAddNewCause.cmbCDetection.Items.Clear();
                            formAddNewCause.cmbCDetection.Items.Add("- Select -");
                            while (dtrCDetectionDesign.Read())
                            {
                                if (dtrCDetectionDesign["checkYN"].ToString() == "true")
                                { formAddNewCause.cmbCDetection.Items.Add(Convert.ToInt32(dtrCDetectionDesign["Rating"])); }
                            }
                            dtrCDetectionDesign.Close();
                        }
                        else if (dtrSType.GetValue(3).ToString() == "P")
                        {
                            //Populate Occurance from Process Occurance
                            OleDbDataReader dtrCOccuranceProcess = con.readProcessOccurrence();
                            formAddNewCause.cmbCOccurance.Items.Clear();
                            formAddNewCause.cmbCOccurance.Items.Add("- Select -");
                            while (dtrCOccuranceProcess.Read())
                            {
                                // Process occurrence takes "Rating", unlike design occurrence,
                                // which takes "Rank".
                                if (dtrCOccuranceProcess["checkYN"].ToString() == "true")
                                { formAddNewCause.cmbCOccurance.Items.Add(Convert.ToInt32(dtrCOccuranceProcess["Rating"])); }
                            }
                            dtrCOccuranceProcess.Close();

                            //Populate Detection from Process Detection
                            OleDbDataReader dtrCDetectionProcess = con.readProcessDetection();
                            formAddNewCause.cmbCDetection.Items.Clear();
                            formAddNewCause.cmbCDetection.Items.Add("- Select -");
                            while (dtrCDetectionProcess.Read())
                            {
                                if (dtrCDetectionProcess["checkYN"].ToString() == "true")
                                { formAddNewCause.cmbCDetection.Items.Add(Convert.ToInt32(dtrCDetectionProcess["Rating"])); }
                            }
                            dtrCDetectionProcess.Close();
                        }
                    }
                    // The details reader is closed only after its loop ends, because the rank
                    // reads above run inside that loop.
                    dtrSType.Close();
                    // This ends the type lookup on con before the core-team read below makes its
                    // own call.
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader mrMasType = sqlcon.readSelectedFMEADetails(int.Parse(selFmeaID));
                    DataTable MasType = new DataTable();
                    // DataTable.Load reads the details reader to its end before any rank query
                    // runs, so this path never reads two SqlDataReaders at the same time.
                    MasType.Load(mrMasType);

                    foreach (DataRow dr2 in MasType.Rows)
                    {
                        // This is the same "D"/"P" switch on column 3, read here from the loaded
                        // row instead of a live reader.
                        if (dr2[3].ToString() == "D")
                        {
                            //Populate Occurance from Design Occurance
                            SqlDataReader mrCOccuranceDesign = sqlcon.readDesignOccurrence();
                            DataTable COccuranceDesign = new DataTable();
                            // Each rank query is loaded into its own table before its list is
                            // filled, and the reader is still closed explicitly afterwards.
                            COccuranceDesign.Load(mrCOccuranceDesign);


                            formAddNewCause.cmbCOccurance.Items.Clear();
                            // Index 0 is again the "- Select -" placeholder that later saves as 0.
                            formAddNewCause.cmbCOccurance.Items.Add("- Select -");
                            foreach (DataRow dr4 in COccuranceDesign.Rows)
                            {
                                // As on the Access path, design occurrence reads "Rank" and only
                                // rows whose checkYN text is exactly "true" are added.
                                if (dr4["checkYN"].ToString() == "true")
                                { formAddNewCause.cmbCOccurance.Items.Add(Convert.ToInt32(dr4["Rank"])); }
                            }
                            mrCOccuranceDesign.Close();

                            //Populate Detection from Design Detection
                            SqlDataReader mrCDetectionDesign = sqlcon.readDesignDetection();
                            DataTable CDetectionDesign = new DataTable();
                            CDetectionDesign.Load(mrCDetectionDesign);
                            formAddNewCause.cmbCDetection.Items.Clear();
                            formAddNewCause.cmbCDetection.Items.Add("- Select -");
                            foreach (DataRow dr5 in CDetectionDesign.Rows)
                            {
                                if (dr5["checkYN"].ToString() == "true")
                                { formAddNewCause.cmbCDetection.Items.Add(Convert.ToInt32(dr5["Rating"])); }
                            }
                            mrCDetectionDesign.Close();
                        }
                        else if (dr2[3].ToString() == "P")
                        {
                            //Populate Occurance from process Occurance
                            SqlDataReader mrCOccuranceProcess = sqlcon.readProcessOccurrence();
                            DataTable COccuranceProcess = new DataTable();
                            COccuranceProcess.Load(mrCOccuranceProcess);


                            // The process branch rebuilds both lists exactly as the design branch
                            // does, differing only in the tables it reads and the "Rating" column.
                            formAddNewCause.cmbCOccurance.Items.Clear();
                            formAddNewCause.cmbCOccurance.Items.Add("- Select -");
                            foreach (DataRow dr4 in COccuranceProcess.Rows)
                            {
                                if (dr4["checkYN"].ToString() == "true")
                                { formAddNewCause.cmbCOccurance.Items.Add(Convert.ToInt32(dr4["Rating"])); }
                            }
                            mrCOccuranceProcess.Close();

                            //Populate Detection from Process Detection
                            SqlDataReader mrCDetectionProcess = sqlcon.readProcessDetection();
                            DataTable CDetectionProcess = new DataTable();
                            CDetectionProcess.Load(mrCDetectionProcess);
                            formAddNewCause.cmbCDetection.Items.Clear();
                            formAddNewCause.cmbCDetection.Items.Add("- Select -");
                            foreach (DataRow dr5 in CDetectionProcess.Rows)
                            {
                                if (dr5["checkYN"].ToString() == "true")
                                { formAddNewCause.cmbCDetection.Items.Add(Convert.ToInt32(dr5["Rating"])); }
                            }
                            mrCDetectionProcess.Close();
                        }
                    }
                    // Closing the details reader and the connection here ends the SQL type lookup
                    // before the core-team read starts.
                    mrMasType.Close();
                    sqlcon.CloseConnection();
 
                }

                // Both cause rank lists start on "- Select -". If a list has no items because no
                // branch filled it and the dialog supplied none, Items[0] throws and the catch
                // block runs.
                formAddNewCause.cmbCOccurance.SelectedItem = formAddNewCause.cmbCOccurance.Items[0];
                formAddNewCause.cmbCDetection.SelectedItem = formAddNewCause.cmbCDetection.Items[0]; 

                

                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The responsible-person list holds the current FMEA's core team by display
                    // name, with "- Select -" at index 0 so that leaving it unchosen saves as 0.
                    OleDbDataReader dtrUserDetails = con.readCoreTeam(int.Parse(selFmeaID));
                    formAddNewCause.cmbRespPerson.Items.Clear();
                    formAddNewCause.cmbRespPerson.Items.Add("- Select -");
                    while (dtrUserDetails.Read())
                    {
                        // Names are shown through ReplaceUnderscore_SingleQuotes. The action save
                        // below applies ReplaceSingleQuotes_Underscore to the chosen name before
                        // looking it up.
                        formAddNewCause.cmbRespPerson.Items.Add(ReplaceUnderscore_SingleQuotes(dtrUserDetails["DisplayName"].ToString()));
                    }
                    dtrUserDetails.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL path builds the same list through sqlcon.
                    SqlDataReader mrdetails = sqlcon.readCoreTeam(int.Parse(selFmeaID));
                    formAddNewCause.cmbRespPerson.Items.Clear();
                    formAddNewCause.cmbRespPerson.Items.Add("- Select -");
                    while (mrdetails.Read())
                    {
                        formAddNewCause.cmbRespPerson.Items.Add(ReplaceUnderscore_SingleQuotes(mrdetails["DisplayName"].ToString()));
                    }
                    mrdetails.Close();
                    sqlcon.CloseConnection();
                }

                // The person list defaults to "- Select -", so an action saved without choosing a
                // person stores 0 as its responsible user.
                formAddNewCause.cmbRespPerson.SelectedItem = formAddNewCause.cmbRespPerson.Items[0];
                // The action's own severity, occurrence and detection lists are not filled here;
                // they keep the dialog's items and are only reset to their first entry.
                formAddNewCause.cmbSeverity.SelectedItem = formAddNewCause.cmbSeverity.Items[0];
                formAddNewCause.cmbOccurance.SelectedItem = formAddNewCause.cmbOccurance.Items[0];
                formAddNewCause.cmbDetection.SelectedItem = formAddNewCause.cmbDetection.Items[0];
                // New actions start as Active, which the save code maps to status 1.
                formAddNewCause.rdbtnActive.Checked = true;
                // The recommended-action star stays hidden because only the cause description is
                // required below.
                formAddNewCause.lblStarRecAct.Visible = false;

                DialogResult newCAL = DialogResult.None;
                // The loop re-shows the same dialog until the user presses OK with a non-empty
                // cause description. OK with an empty description shows an error and reopens the
                // dialog. Cancel, or any other result, returns without writing anything.
                while (true)
                {
                    newCAL = formAddNewCause.ShowDialog();
                    if (newCAL == DialogResult.OK)
                    {
                        // Only txtCauseDesc is checked, so every other field may be left blank.
                        if (formAddNewCause.txtCauseDesc.Text != "")
                            break;
                        MessageBox.Show("Fields marked * should not be blank...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        return;
                }
                
                //if newcause OK and Action is not entered save cause only
                //if newcause OK and Action is entered save action as well
                if (formAddNewCause.txtRecAct.Text == "")
                {
                    // FMID identifies the failure mode that owns the cause; it comes from
                    // settings, not from the dialog.
                    string fmID = Properties.Settings.Default.FMID.ToString();
                    // Text fields pass through ReplaceSingleQuotes_Underscore before they reach
                    // the insert.
                    string cDesc = ReplaceSingleQuotes_Underscore(formAddNewCause.txtCauseDesc.Text.ToString());
                    string pCtrl = ReplaceSingleQuotes_Underscore(formAddNewCause.txtPrevCtrl.Text.ToString());
                    int cOcc = 0;
                    // SelectedItem is compared by reference with Items[0], the "- Select -" string
                    // added earlier, so the placeholder maps to 0. Any other entry is a boxed int
                    // parsed from its text; for example, a chosen 4 gives cOcc = 4.
                    if (formAddNewCause.cmbCOccurance.SelectedItem == formAddNewCause.cmbCOccurance.Items[0])
                        cOcc = 0;
                    else
                        cOcc = int.Parse(formAddNewCause.cmbCOccurance.SelectedItem.ToString());
                    string dCtrl = ReplaceSingleQuotes_Underscore(formAddNewCause.txtDetectCtrl.Text.ToString());
                    int cDet = 0;
                    if (formAddNewCause.cmbCDetection.SelectedItem == formAddNewCause.cmbCDetection.Items[0])
                        cDet = 0;
                    else
                        cDet = int.Parse(formAddNewCause.cmbCDetection.SelectedItem.ToString());

                    // fSeverity stays 0 when neither backend matches, which makes the criticality
                    // 0.
                    int fSeverity = 0;
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // getMaxSeverity receives the failure mode id, and its result is the
                        // severity factor at the moment of saving.
                        fSeverity = con.getMaxSeverity(int.Parse(fmID));
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        fSeverity = sqlcon.getMaxSeverity(int.Parse(fmID));
                        sqlcon.CloseConnection();
                    }
                    // Criticality is the product of the three factors: severity 8, occurrence 3
                    // and detection 4 give 96. Leaving either rank on "- Select -" makes it 0.
                    int critCal = fSeverity * cOcc * cDet;

                    //insert into cause table
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The last argument is the grid's current row count, so the cause goes last.
                        OleDbCommand cmdInst = con.insertNewCause(int.Parse(fmID), cDesc, pCtrl, cOcc, dCtrl, cDet, critCal, dgvCauseAction.RowCount);
                        // ExecuteNonQuery runs the command that the helper built, and
                        // CloseConnection follows as it does after every other call.
                        cmdInst.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL insert takes the same arguments in the same order, including the
                        // row count.
                        SqlCommand cmdInst = sqlcon.insertNewCause(int.Parse(fmID), cDesc, pCtrl, cOcc, dCtrl, cDet, critCal, dgvCauseAction.RowCount);
                        cmdInst.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    // Rebinding after the insert brings the new cause into the grid.
                    CauseBindData();
                }
                else
                {
                    // These stay empty only until the backend-specific placeholder or picker value
                    // is chosen below.
                    string tgtdate = "";
                    string actdate = "";

                    string fmID = Properties.Settings.Default.FMID.ToString();
                    string cDesc = ReplaceSingleQuotes_Underscore(formAddNewCause.txtCauseDesc.Text.ToString());
                    string pCtrl = ReplaceSingleQuotes_Underscore(formAddNewCause.txtPrevCtrl.Text.ToString());
                    int cOcc = 0;
                    if (formAddNewCause.cmbCOccurance.SelectedItem == formAddNewCause.cmbCOccurance.Items[0])
                        cOcc = 0;
                    else
                        cOcc = int.Parse(formAddNewCause.cmbCOccurance.SelectedItem.ToString());
                    string dCtrl = ReplaceSingleQuotes_Underscore(formAddNewCause.txtDetectCtrl.Text.ToString());
                    int cDet = 0;
                    if (formAddNewCause.cmbCDetection.SelectedItem == formAddNewCause.cmbCDetection.Items[0])
                        cDet = 0;
                    else
                        cDet = int.Parse(formAddNewCause.cmbCDetection.SelectedItem.ToString());

                    int fSeverity = 0;

                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        fSeverity = con.getMaxSeverity(int.Parse(fmID));
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        fSeverity = sqlcon.getMaxSeverity(int.Parse(fmID));
                        sqlcon.CloseConnection();
                    }

                    // The criticality is computed exactly as in the cause-only branch.
                    int critCal = fSeverity * cOcc * cDet;

                    //insert into cause table
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The cause must be inserted before readNewCauseID runs, because the
                        // action row needs the id that this insert creates.
                        OleDbCommand cmdIntCauseAcc = con.insertNewCause(int.Parse(fmID), cDesc, pCtrl, cOcc, dCtrl, cDet, critCal, dgvCauseAction.RowCount);
                        cmdIntCauseAcc.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand cmdIntCauseAcc = sqlcon.insertNewCause(int.Parse(fmID), cDesc, pCtrl, cOcc, dCtrl, cDet, critCal, dgvCauseAction.RowCount);
                        cmdIntCauseAcc.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }

                    //new cause ID
                    int ncauseID = 0;
                    // The new cause's id is fetched by failure mode id right after the insert, and
                    // the action row below is keyed to it.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        ncauseID = con.readNewCauseID(int.Parse(fmID));
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        ncauseID = sqlcon.readNewCauseID(int.Parse(fmID));
                        sqlcon.CloseConnection();
                    }

                    //insert into action table
                    string rAct = ReplaceSingleQuotes_Underscore(formAddNewCause.txtRecAct.Text.ToString());
                    // rPerson stays 0 while the person list shows "- Select -". Otherwise the
                    // display name is converted with ReplaceSingleQuotes_Underscore and passed to
                    // readUserID.
                    int rPerson = 0;
                    if (formAddNewCause.cmbRespPerson.SelectedItem == formAddNewCause.cmbRespPerson.Items[0])
                        rPerson = 0;
                    else
                    {
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The lookup goes by name, so the id found depends on the stored
                            // display name matching the converted text.
                            rPerson = con.readUserID(ReplaceSingleQuotes_Underscore(formAddNewCause.cmbRespPerson.SelectedItem.ToString()));
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            rPerson = sqlcon.readUserID(ReplaceSingleQuotes_Underscore(formAddNewCause.cmbRespPerson.SelectedItem.ToString()));
                            sqlcon.CloseConnection();
                        }
                    }
                    // The text box, not the picker, decides whether a date was given. An empty
                    // txtTargetDate or txtActionDate writes a fixed date string, "1001/01/01" on
                    // Access and "1753/01/01" on SQL. Otherwise the picker's value is written as a
                    // short date string in the current culture's format.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        if (formAddNewCause.txtTargetDate.Text == "")
                            tgtdate = "1001/01/01";
                        else
                            tgtdate = formAddNewCause.dtpTargetDate.Value.ToShortDateString();

                        if (formAddNewCause.txtActionDate.Text == "")
                            actdate = "1001/01/01";
                        else
                            actdate = formAddNewCause.dtpActionDate.Value.ToShortDateString();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL path uses its own placeholder date but the same text-box test.
                        if (formAddNewCause.txtTargetDate.Text == "")
                            tgtdate = "1753/01/01";
                        else
                            tgtdate = formAddNewCause.dtpTargetDate.Value.ToShortDateString();

                        if (formAddNewCause.txtActionDate.Text == "")
                            actdate = "1753/01/01";
                        else
                            actdate = formAddNewCause.dtpActionDate.Value.ToShortDateString();
                    }


                    // The action-taken text is converted the same way as the cause fields.
                    string aTaken = ReplaceSingleQuotes_Underscore(formAddNewCause.txtActionTaken.Text.ToString());
                    int cSeverity = 0;
                    // The action's revised severity, occurrence and detection use the same
                    // Items[0] rule, so each is 0 when left on "- Select -".
                    if (formAddNewCause.cmbSeverity.SelectedItem == formAddNewCause.cmbSeverity.Items[0])
                        cSeverity = 0;
                    else
                        cSeverity = int.Parse(formAddNewCause.cmbSeverity.SelectedItem.ToString());
                    int cOccurance = 0;
                    if (formAddNewCause.cmbOccurance.SelectedItem == formAddNewCause.cmbOccurance.Items[0])
                        cOccurance = 0;
                    else
                        cOccurance = int.Parse(formAddNewCause.cmbOccurance.SelectedItem.ToString());
                    // These three feed the RPN just below: 7, 2 and 3 give 42, and any one of them
                    // at 0 makes the RPN 0.
                    int cDetection = 0;
                    if (formAddNewCause.cmbDetection.SelectedItem == formAddNewCause.cmbDetection.Items[0])
                        cDetection = 0;
                    else
                        cDetection = int.Parse(formAddNewCause.cmbDetection.SelectedItem.ToString());
                    //RPN
                    int rpnVals = cSeverity * cOccurance * cDetection;

                    // Status is 0 for Complete and 1 for Active. If neither radio button is
                    // checked, the initial 1 stands.
                    int aCompStats = 1;
                    if (formAddNewCause.rdbtnComplete.Checked)
                        aCompStats = 0;
                    else if (formAddNewCause.rdbtnActive.Checked)
                        aCompStats = 1;

                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The action is written with the new cause id, the FMEA id and the failure
                        // mode id, and the final argument is always 0 here.
                        OleDbCommand cmdInsertAcc = con.insertNewAction(ncauseID, int.Parse(selFmeaID), int.Parse(fmID), rAct, rPerson, tgtdate, aTaken, actdate, cSeverity, cOccurance, cDetection, rpnVals, aCompStats, 0);
                        cmdInsertAcc.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL insert takes the same arguments in the same order.
                        SqlCommand cmdInsertAcc = sqlcon.insertNewAction(ncauseID, int.Parse(selFmeaID), int.Parse(fmID), rAct, rPerson, tgtdate, aTaken, actdate, cSeverity, cOccurance, cDetection, rpnVals, aCompStats, 0);
                        cmdInsertAcc.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    // Rebinding happens only after both the cause row and the action row are
                    // written.
                    CauseBindData();
                }
            }
            catch (Exception ex)
            {
                // Any exception from filling, showing or saving lands here, even one raised before
                // any write. removemasterentry is called and then the generic save message is
                // shown.
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Edits the cause on the grid's current row. It fills the same rank lists as Add, preloads
        /// the row's values, locks the action group, and on OK updates the cause with a recomputed
        /// criticality. Without a selected row whose CauseDescription cell is non-null, it only
        /// shows a prompt.
        /// </summary>
        private void tsbtnEditCause_Click(object sender, EventArgs e)
        {
            try
            {
                // The row index is saved so the same row can be made current again after the grid
                // is rebound.
                int curRowIndex = 0;

                frmAdd_EditCauseAction formAddNewCause = new frmAdd_EditCauseAction(IscloudLogin);
                formAddNewCause.Text = "Edit Selected Cause";

                // Action rows are recognised by a null CauseDescription cell, so they fall through
                // to the prompt instead of opening this editor.
                if (dgvCauseAction.SelectedRows.Count > 0 && dgvCauseAction.CurrentRow.Cells["CauseDescription"].Value != null)
                {
                    string selFmeaID = Properties.Settings.Default.FmeaID.ToString();
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader dtrSType = con.readSelectedFMEADetails(int.Parse(selFmeaID));
                        while (dtrSType.Read())
                        {
                            if (dtrSType.GetValue(3).ToString() == "D")
                            {
                                //Populate Occurance from Design Occurance
                                OleDbDataReader dtrCOccuranceDesign = con.readDesignOccurrence();
                                formAddNewCause.cmbCOccurance.Items.Clear();
                                formAddNewCause.cmbCOccurance.Items.Add("- Select -");
                                while (dtrCOccuranceDesign.Read())
                                {
                                    if (dtrCOccuranceDesign["checkYN"].ToString() == "true")
                                    { formAddNewCause.cmbCOccurance.Items.Add(Convert.ToInt32(dtrCOccuranceDesign["Rank"])); }
                                }
                                dtrCOccuranceDesign.Close();

                                //Populate Detection from Design Detection
                                OleDbDataReader dtrCDetectionDesign = con.readDesignDetection();
                                formAddNewCause.cmbCDetection.Items.Clear();
                                formAddNewCause.cmbCDetection.Items.Add("- Select -");
                                while (dtrCDetectionDesign.Read())
                                {
                                    if (dtrCDetectionDesign["checkYN"].ToString() == "true")
                                    { formAddNewCause.cmbCDetection.Items.Add(Convert.ToInt32(dtrCDetectionDesign["Rating"])); }
                                }
                                dtrCDetectionDesign.Close();
                            }
                            else if (dtrSType.GetValue(3).ToString() == "P")
                            {
                                //Populate Occurance from Process Occurance
                                OleDbDataReader dtrCOccuranceProcess = con.readProcessOccurrence();
                                formAddNewCause.cmbCOccurance.Items.Clear();
                                formAddNewCause.cmbCOccurance.Items.Add("- Select -");
                                while (dtrCOccuranceProcess.Read())
                                {
                                    if (dtrCOccuranceProcess["checkYN"].ToString() == "true")
                                    { formAddNewCause.cmbCOccurance.Items.Add(Convert.ToInt32(dtrCOccuranceProcess["Rating"])); }
                                }
                                dtrCOccuranceProcess.Close();

                                //Populate Detection from Process Detection
                                OleDbDataReader dtrCDetectionProcess = con.readProcessDetection();
                                formAddNewCause.cmbCDetection.Items.Clear();
                                formAddNewCause.cmbCDetection.Items.Add("- Select -");
                                while (dtrCDetectionProcess.Read())
                                {
                                    if (dtrCDetectionProcess["checkYN"].ToString() == "true")
                                    { formAddNewCause.cmbCDetection.Items.Add(Convert.ToInt32(dtrCDetectionProcess["Rating"])); }
                                }
                                dtrCDetectionProcess.Close();
                            }
                        }
                        dtrSType.Close();
                        con.CloseConnection();

                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader mrMasType = sqlcon.readSelectedFMEADetails(int.Parse(selFmeaID));
                        DataTable MasType = new DataTable();
                        MasType.Load(mrMasType);

                        foreach (DataRow dr2 in MasType.Rows)
                        {
                            if (dr2[3].ToString() == "D")
                            {
                                //Populate Occurance from Design Occurance
                                SqlDataReader mrCOccuranceDesign = sqlcon.readDesignOccurrence();
                                DataTable COccuranceDesign = new DataTable();
                                COccuranceDesign.Load(mrCOccuranceDesign);

                                formAddNewCause.cmbCOccurance.Items.Clear();
                                formAddNewCause.cmbCOccurance.Items.Add("- Select -");
                                foreach (DataRow dr4 in COccuranceDesign.Rows)
                                {
                                    if (dr4["checkYN"].ToString() == "true")
                                    { formAddNewCause.cmbCOccurance.Items.Add(Convert.ToInt32(dr4["Rank"])); }
                                }
                                mrCOccuranceDesign.Close();

                                //Populate Detection from Design Detection
                                SqlDataReader mrCDetectionDesign = sqlcon.readDesignDetection();
                                DataTable CDetectionDesign = new DataTable();
                                CDetectionDesign.Load(mrCDetectionDesign);

                                formAddNewCause.cmbCDetection.Items.Clear();
                                formAddNewCause.cmbCDetection.Items.Add("- Select -");
                                foreach (DataRow dr5 in CDetectionDesign.Rows)
                                {
                                    if (dr5["checkYN"].ToString() == "true")
                                    { formAddNewCause.cmbCDetection.Items.Add(Convert.ToInt32(dr5["Rating"])); }
                                }
                                mrCDetectionDesign.Close();
                            }
                            else if (dr2[3].ToString() == "P")
                            {
                                //Populate Occurance from Process Occurance
                                SqlDataReader mrCOccuranceProcess = sqlcon.readProcessOccurrence();
                                DataTable COccuranceProcess = new DataTable();
                                COccuranceProcess.Load(mrCOccuranceProcess);

                                formAddNewCause.cmbCOccurance.Items.Clear();
                                formAddNewCause.cmbCOccurance.Items.Add("- Select -");
                                foreach (DataRow dr4 in COccuranceProcess.Rows)
                                {
                                    if (dr4["checkYN"].ToString() == "true")
                                    { formAddNewCause.cmbCOccurance.Items.Add(Convert.ToInt32(dr4["Rating"])); }
                                }
                                mrCOccuranceProcess.Close();

                                //Populate Detection from Process Detection
                                SqlDataReader mrCDetectionProcess = sqlcon.readProcessDetection();
                                DataTable CDetectionProcess = new DataTable();
                                CDetectionProcess.Load(mrCDetectionProcess);

                                formAddNewCause.cmbCDetection.Items.Clear();
                                formAddNewCause.cmbCDetection.Items.Add("- Select -");
                                foreach (DataRow dr5 in CDetectionProcess.Rows)
                                {
                                    if (dr5["checkYN"].ToString() == "true")
                                    { formAddNewCause.cmbCDetection.Items.Add(Convert.ToInt32(dr5["Rating"])); }
                                }
                                mrCDetectionProcess.Close();
                            }
                        }
                        mrMasType.Close();
                        sqlcon.CloseConnection();
                    }
                    // The index is captured after the lists are filled and before the dialog can
                    // change anything.
                    curRowIndex = dgvCauseAction.CurrentRow.Index;
                    // These cells are read with ToString, so a null cell throws and ends in the
                    // catch block, while a DBNull cell gives an empty string.
                    formAddNewCause.txtCauseDesc.Text = dgvCauseAction.CurrentRow.Cells["CauseDescription"].Value.ToString();
                    formAddNewCause.txtPrevCtrl.Text = dgvCauseAction.CurrentRow.Cells["CCPrevention"].Value.ToString();
                    // An empty occurrence cell selects "- Select -". Otherwise the stored rank is
                    // parsed and selected; if the list lacks it, for example because its checkYN
                    // is no longer "true", it is appended first so the saved value still shows.
                    if (dgvCauseAction.CurrentRow.Cells["COccurance"].Value.ToString() == "")
                        formAddNewCause.cmbCOccurance.SelectedItem = formAddNewCause.cmbCOccurance.Items[0];
                    else
                    {
                        // Contains compares boxed ints by value, so a stored 5 matches a listed 5
                        // even though the two objects are different.
                        if (formAddNewCause.cmbCOccurance.Items.Contains(int.Parse(dgvCauseAction.CurrentRow.Cells["COccurance"].Value.ToString())))
                            formAddNewCause.cmbCOccurance.SelectedItem = int.Parse(dgvCauseAction.CurrentRow.Cells["COccurance"].Value.ToString());
                        else
                        {
                            formAddNewCause.cmbCOccurance.Items.Add(int.Parse(dgvCauseAction.CurrentRow.Cells["COccurance"].Value.ToString()));
                            formAddNewCause.cmbCOccurance.SelectedItem = int.Parse(dgvCauseAction.CurrentRow.Cells["COccurance"].Value.ToString());
                        }
                    }
                    formAddNewCause.txtDetectCtrl.Text = dgvCauseAction.CurrentRow.Cells["CCDetection"].Value.ToString();
                    // The detection value follows the same rule: an empty cell selects "- Select
                    // -", and a missing rank is appended before it is selected.
                    if (dgvCauseAction.CurrentRow.Cells["CDetection"].Value.ToString() == "")
                        formAddNewCause.cmbCDetection.SelectedItem = formAddNewCause.cmbCDetection.Items[0];
                    else
                    {
                        if (formAddNewCause.cmbCDetection.Items.Contains(int.Parse(dgvCauseAction.CurrentRow.Cells["CDetection"].Value.ToString())))
                            formAddNewCause.cmbCDetection.SelectedItem = int.Parse(dgvCauseAction.CurrentRow.Cells["CDetection"].Value.ToString());
                        else
                        {
                            formAddNewCause.cmbCDetection.Items.Add(int.Parse(dgvCauseAction.CurrentRow.Cells["CDetection"].Value.ToString()));
                            formAddNewCause.cmbCDetection.SelectedItem = int.Parse(dgvCauseAction.CurrentRow.Cells["CDetection"].Value.ToString());
                        }
                    }
                    // gbAction is disabled so that only the cause fields can change here, and the
                    // action star stays hidden.
                    formAddNewCause.gbAction.Enabled = false;
                    formAddNewCause.lblStarRecAct.Visible = false;

                    DialogResult newCAL = DialogResult.None;
                    while (true)
                    {
                        // This is the same retry loop as Add; cancelling leaves the stored cause
                        // untouched.
                        newCAL = formAddNewCause.ShowDialog();
                        if (newCAL == DialogResult.OK)
                        {
                            if (formAddNewCause.txtCauseDesc.Text != "")
                                break;
                            MessageBox.Show("Fields marked * should not be blank...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                            return;
                    }
                    // The cause id comes from the current row's Tag; a null Tag throws and the
                    // catch block runs.
                    string causeid = dgvCauseAction.CurrentRow.Tag.ToString();
                    string fmID = Properties.Settings.Default.FMID.ToString();
                    string cDesc = ReplaceSingleQuotes_Underscore(formAddNewCause.txtCauseDesc.Text.ToString());
                    string pCtrl = ReplaceSingleQuotes_Underscore(formAddNewCause.txtPrevCtrl.Text.ToString());
                    int cOcc = 0;
                    if (formAddNewCause.cmbCOccurance.SelectedItem == formAddNewCause.cmbCOccurance.Items[0])
                        cOcc = 0;
                    else
                        cOcc = int.Parse(formAddNewCause.cmbCOccurance.SelectedItem.ToString());
                    string dCtrl = ReplaceSingleQuotes_Underscore(formAddNewCause.txtDetectCtrl.Text.ToString());
                    int cDet = 0;
                    if (formAddNewCause.cmbCDetection.SelectedItem == formAddNewCause.cmbCDetection.Items[0])
                        cDet = 0;
                    else
                        cDet = int.Parse(formAddNewCause.cmbCDetection.SelectedItem.ToString());

                    // Severity is fetched again rather than taken from the grid, so the
                    // criticality uses the value stored at save time.
                    int fSeverity = 0;
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        fSeverity = con.getMaxSeverity(int.Parse(fmID));
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        fSeverity = sqlcon.getMaxSeverity(int.Parse(fmID));
                        sqlcon.CloseConnection();
                    }
                    // The product is the same as in Add: severity 6, occurrence 2 and detection 5
                    // give 60.
                    int critCal = fSeverity * cOcc * cDet;
                    //update in cause table
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The update is keyed by both the cause id and the failure mode id.
                        OleDbCommand cmdUpdateCause = con.updateCauseDtls(cDesc, pCtrl, cOcc, dCtrl, cDet, critCal, int.Parse(causeid), int.Parse(fmID));
                        cmdUpdateCause.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand cmdUpdateCause = sqlcon.updateCauseDtls(cDesc, pCtrl, cOcc, dCtrl, cDet, critCal, int.Parse(causeid), int.Parse(fmID));
                        cmdUpdateCause.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }

                    // Rebinding can move the current row, which the check below undoes.
                    CauseBindData();
                    // If rebinding moved the current row, the selection is cleared and the current
                    // cell is set back to the first cell of the saved index. If the grid now has
                    // fewer rows, Rows[curRowIndex] throws and the catch block runs.
                    if (curRowIndex != dgvCauseAction.CurrentRow.Index)
                    {
                        dgvCauseAction.CurrentRow.Selected = false;
                        dgvCauseAction.ClearSelection();
                        dgvCauseAction.CurrentCell = dgvCauseAction.Rows[curRowIndex].Cells[0];
                    }
                }
                else
                {
                    // This prompt appears when no row is selected or when the current row is an
                    // action row.
                    MessageBox.Show("Please select a Cause to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Edit failures are handled the same way as Add failures.
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes the current cause after a Yes/No confirmation, using the same selection guard as
        /// the edit handler.
        /// </summary>
        private void tsbtnDeleteCause_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvCauseAction.SelectedRows.Count > 0 && dgvCauseAction.CurrentRow.Cells["CauseDescription"].Value != null)
                {
                    DialogResult causeDeleteConfirm = DialogResult.None;
                    // Only Yes goes on to delete; No returns with nothing changed.
                    causeDeleteConfirm = MessageBox.Show("Are you sure you want to delete this Cause?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (causeDeleteConfirm == DialogResult.Yes)
                    {
                        // The cause id comes from the row's Tag as in edit, and the delete is
                        // keyed by the cause id and the failure mode id.
                        string causeID = dgvCauseAction.CurrentRow.Tag.ToString();
                        string fmID = Properties.Settings.Default.FMID.ToString();
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand cmdDelCause = con.deleteCause(int.Parse(causeID), int.Parse(fmID));
                            cmdDelCause.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            // The SQL delete takes the same two ids.
                            SqlCommand cmdDelCause = sqlcon.deleteCause(int.Parse(causeID), int.Parse(fmID));
                            cmdDelCause.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        // The grid is rebound only after a confirmed delete.
                        CauseBindData();
                    }
                }
                else
                {
                    MessageBox.Show("Please select a Cause to delete.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Delete failures get the same handling as the other two handlers.
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// Sends a double-click on a data row to the cause or action editor, but only when settings
        /// allow editing.
        /// </summary>
        private void dgvCauseAction_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the column header row, which is ignored.
            if (e.RowIndex != -1)
            {
                // Double-click editing happens only when chkvieworeditclick is false, DemoMode is
                // off and PriviViewOnly is off; in any other case the double-click does nothing
                // here.
                if (Properties.Settings.Default.chkvieworeditclick == false)
                {
                    if (!Properties.Settings.Default.DemoMode)
                    {
                        if (!Properties.Settings.Default.PriviViewOnly)
                        {
                            if (dgvCauseAction.SelectedRows.Count > 0)
                            {
                                // A row whose second cell is null goes to tsbtnEditAction_Click.
                                // Any other row goes to the cause editor, which applies its own
                                // CauseDescription check.
                                if (dgvCauseAction.CurrentRow.Cells[1].Value != null)
                                    tsbtnEditCause_Click(sender, e);
                                else
                                    tsbtnEditAction_Click(sender, e);
                            }
                            else
                            {
                                // This is reached only when the grid has no selected row at the
                                // moment of the double-click.
                                MessageBox.Show("Please select a Cause or an Action to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
            }
        }
    }
}

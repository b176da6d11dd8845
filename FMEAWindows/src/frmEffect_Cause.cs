/*
 * Loads the causes of one failure mode and their recommended actions into a single grid, reading
 * from either an OleDb (Access) store or a SQL Server store as chosen by the Database setting. For
 * the failure mode named by the FMID setting, each cause becomes one grid row. That row is
 * followed by one row per action, built from the table CauseInner returns. Action rows start
 * hidden, except under the first cause, and are shown or hidden by dgvCauseAction_CellContentClick
 * through the plus/minus button. While binding, the cause RPN is computed and stored back, and
 * afterwards the display order of causes and actions is rewritten to match grid order. Cause rows
 * and action rows are told apart throughout by whether the CauseDescription cell has a value.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{
    public partial class frmEffect_Cause : Form
    {
        // Method to Bind Data
        public void CauseBindData()
        {
            // The grid is rebuilt from scratch. NoOfRows is used as the index of the row just
            // appended by Rows.Add, which only holds because the grid is cleared below and nothing
            // else adds rows while the bind runs.
            int NoOfRows = 0;
            // The FMID setting is read once as text and parsed with Int32.Parse at each use, so a
            // setting that is not an integer throws at the first data call.
            string FMID = FMEAWindows.Properties.Settings.Default.FMID.ToString();
            int MaxSev = 0;

            // If the Database setting matches neither store name, MaxSev stays 0, no rows are
            // loaded, and both display-order passes find nothing to update.
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                MaxSev = con.getMaxSeverity(Int32.Parse(FMID));
                con.CloseConnection();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                MaxSev = sqlcon.getMaxSeverity(Int32.Parse(FMID));
                sqlcon.CloseConnection();
            }
            
            // A zero or negative severity is clamped to 0. That makes every cause RPN below 0, so
            // each CCRPN cell is left blank.
            if (MaxSev <= 0)
                MaxSev = 0;
            
            // Clearing first keeps NoOfRows and the real row indexes in step. It also drops any
            // rows hidden or expanded by an earlier bind.
            dgvCauseAction.Rows.Clear();
            
            int x, i;
            
            // Bind data to the DataGridView - GetCause
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                // Each cause row carries its description, prevention control, occurrence,
                // detection control, detection and computed RPN. All text values pass through
                // ReplaceUnderscore_SingleQuotes for display.
                OleDbDataReader dr = con.readCause(Int32.Parse(FMID));
                bool flagDisplay = false;

                while (dr.Read())
                {

                    // CID is put on both the description cell Tag and the row Tag. The action
                    // display-order pass later reads it from the cell Tag to learn which cause the
                    // following action rows belong to.
                    int CID = Convert.ToInt32(dr["CauseID"]);
                    dgvCauseAction.Rows.Add();
                    dgvCauseAction.Rows[NoOfRows].Cells["CauseDescription"].Value = ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString());
                    dgvCauseAction.Rows[NoOfRows].Cells["CauseDescription"].Tag = CID;
                    dgvCauseAction.Rows[NoOfRows].Cells["CCPrevention"].Value = ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString());
                    // A zero occurrence is shown as an empty cell rather than 0. The stored text
                    // must parse as an integer, since the same value feeds the RPN product below.
                    if (int.Parse(dr["Occurance"].ToString()) == 0)
                        dgvCauseAction.Rows[NoOfRows].Cells["COccurance"].Value = "";
                    else
                        dgvCauseAction.Rows[NoOfRows].Cells["COccurance"].Value = dr["Occurance"];
                    dgvCauseAction.Rows[NoOfRows].Cells["COccurance"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dgvCauseAction.Rows[NoOfRows].Cells["CCDetection"].Value = ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString());
                    if (int.Parse(dr["Detection"].ToString()) == 0)
                        dgvCauseAction.Rows[NoOfRows].Cells["CDetection"].Value = "";
                    else
                        dgvCauseAction.Rows[NoOfRows].Cells["CDetection"].Value = dr["Detection"];
                    dgvCauseAction.Rows[NoOfRows].Cells["CDetection"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                    // RPN is MaxSev times occurrence times detection. For example, a severity of
                    // 8, occurrence 3 and detection 4 give 8 × 3 × 4 = 96. Any zero factor gives
                    // 0, which shows as a blank cell.
                    int RPN = MaxSev * int.Parse(dr["Occurance"].ToString()) * int.Parse(dr["Detection"].ToString());
                    if (RPN == 0)
                        dgvCauseAction.Rows[NoOfRows].Cells["CCRPN"].Value = "";
                    else
                        dgvCauseAction.Rows[NoOfRows].Cells["CCRPN"].Value = RPN;

                    dgvCauseAction.Rows[NoOfRows].Cells["CCRPN"].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvCauseAction.Rows[NoOfRows].Tag = CID;

                    // The computed RPN is written back for this cause on every bind, including 0.
                    // The stored cause RPN therefore follows the current severity value each time
                    // the grid is shown.
                    OleDbCommand cmd = con.updateCauseRPN(RPN, CID, Int32.Parse(FMID));
                    cmd.ExecuteNonQuery();

                    // The button cell is placed only on causes that have at least one action.
                    // Other causes keep the column's own cell with no value set, which the click
                    // handler treats as nothing to toggle.
                    DataTable dt = CauseInner(CID);
                    if (dt.Rows.Count != 0)
                    {
                        DataGridViewButtonCell BtnPlusMinus = new DataGridViewButtonCell();
                        BtnPlusMinus.Value = "+";
                        SetCell(dgvCauseAction.Rows[NoOfRows], "BtnPlusMinus", BtnPlusMinus);
                    }
                    // NoOfRows moves past the cause row before its actions are appended, so each
                    // action row lands directly beneath its cause.
                    NoOfRows++;
                    for (i = 0; i < dt.Rows.Count; i++)
                    {
                        // NoOfRows equals 1 only on the first action of the first cause in the
                        // grid. As a result, only that cause starts expanded, with "-" on its
                        // button and its action rows visible. flagDisplay stays true for the rest
                        // of that cause's actions and is reset once they are done.
                        if (NoOfRows == 1)
                        {
                            flagDisplay = true;
                            dgvCauseAction.Rows[NoOfRows - 1].Cells["BtnPlusMinus"].Value = "-";
                        }
                        dgvCauseAction.Rows.Add();
                        // Action rows leave CauseDescription unset; that null is the marker that
                        // the display-order loops and the click handler rely on. The table from
                        // CauseInner is read by position: 0 action id, 1 text, 2 responsible
                        // person id, 3 target date, 4 action taken, 5 action date, 6 to 8
                        // severity, occurrence and detection, 9 RPN, 10 status.
                        dgvCauseAction.Rows[NoOfRows].Cells["RecAction"].Value = ReplaceUnderscore_SingleQuotes(dt.Rows[i][1].ToString());
                        dgvCauseAction.Rows[NoOfRows].DefaultCellStyle.ForeColor = Color.RoyalBlue;
                        
                        // The responsible person field holds an id. A value of 0 shows as blank;
                        // any other value is turned into the shown name by readDisplayName on the
                        // same store.
                        if (int.Parse(dt.Rows[i][2].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["RespPerson"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["RespPerson"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(dt.Rows[i][2].ToString())));
                        
                        // Each store has its own fixed placeholder date meaning "no date". The two
                        // short-date strings are compared, so any value falling on that
                        // placeholder day shows as blank, while any other date is shown in short
                        // form.
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            
                            if (Convert.ToDateTime(dt.Rows[i][3]).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                dgvCauseAction.Rows[NoOfRows].Cells["TargetDate"].Value = "";
                            else
                                dgvCauseAction.Rows[NoOfRows].Cells["TargetDate"].Value = Convert.ToDateTime(dt.Rows[i][3]).ToShortDateString();
                            dgvCauseAction.Rows[NoOfRows].Cells["ActionTaken"].Value = ReplaceUnderscore_SingleQuotes(dt.Rows[i][4].ToString());
                            
                            if (Convert.ToDateTime(dt.Rows[i][5]).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                dgvCauseAction.Rows[NoOfRows].Cells["ActionDate"].Value = "";
                            else
                                dgvCauseAction.Rows[NoOfRows].Cells["ActionDate"].Value = Convert.ToDateTime(dt.Rows[i][5]).ToShortDateString();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            if (Convert.ToDateTime(dt.Rows[i][3]).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                dgvCauseAction.Rows[NoOfRows].Cells["TargetDate"].Value = "";
                            else
                                dgvCauseAction.Rows[NoOfRows].Cells["TargetDate"].Value = Convert.ToDateTime(dt.Rows[i][3]).ToShortDateString();

                            dgvCauseAction.Rows[NoOfRows].Cells["ActionTaken"].Value = ReplaceUnderscore_SingleQuotes(dt.Rows[i][4].ToString());

                            if (Convert.ToDateTime(dt.Rows[i][5]).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                dgvCauseAction.Rows[NoOfRows].Cells["ActionDate"].Value = "";
                            else
                                dgvCauseAction.Rows[NoOfRows].Cells["ActionDate"].Value = Convert.ToDateTime(dt.Rows[i][5]).ToShortDateString();
                        }

                        // Action severity, occurrence, detection and RPN are taken as stored, not
                        // recomputed here. Each uses the same rule as the cause columns: zero
                        // shows as blank.
                        if (int.Parse(dt.Rows[i][6].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["Severity"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["Severity"].Value = dt.Rows[i][6];
                        dgvCauseAction.Rows[NoOfRows].Cells["Severity"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        if (int.Parse(dt.Rows[i][7].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["Occurance"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["Occurance"].Value = dt.Rows[i][7];
                        dgvCauseAction.Rows[NoOfRows].Cells["Occurance"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;                       

                        if (int.Parse(dt.Rows[i][8].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["Detection"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["Detection"].Value = dt.Rows[i][8];

                        dgvCauseAction.Rows[NoOfRows].Cells["Detection"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;


                        if (int.Parse(dt.Rows[i][9].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["RPN"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["RPN"].Value = dt.Rows[i][9];

                        dgvCauseAction.Rows[NoOfRows].Cells["RPN"].Style.Alignment = DataGridViewContentAlignment.MiddleRight;

                        // A status of 0 shows "Complete" and 1 shows "Active". Any other value
                        // leaves the Status cell empty.
                        if (int.Parse(dt.Rows[i][10].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["Status"].Value = "Complete";
                        else if (int.Parse(dt.Rows[i][10].ToString()) == 1)
                            dgvCauseAction.Rows[NoOfRows].Cells["Status"].Value = "Active";

                        // An action row's Tag is the text "CauseID_ActionID", so cause 12 with
                        // action 40 gives "12_40". Cause rows instead carry the plain int CID.
                        dgvCauseAction.Rows[NoOfRows].Tag = CID + "_" + dt.Rows[i][0];

                        // Rows under any cause other than the first start hidden, and stay so
                        // until their cause's "+" button is clicked.
                        if (flagDisplay) dgvCauseAction.Rows[NoOfRows].Visible = true; else dgvCauseAction.Rows[NoOfRows].Visible = false;

                        // The info background, together with the RoyalBlue text set earlier, sets
                        // action rows apart from cause rows.
                        dgvCauseAction.Rows[NoOfRows].DefaultCellStyle.BackColor = SystemColors.Info;

                        NoOfRows++;
                    }
                    flagDisplay = false;
                }
                // The reader is closed before the connection. Action reads, name lookups and RPN
                // updates all ran on con while this reader was open.
                dr.Close();
                con.CloseConnection();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                // This branch buffers the whole cause result into dtCause with Load before walking
                // it. The loop therefore runs its RPN updates and action reads on sqlcon after the
                // cause reader has been consumed. Apart from that, it fills the grid exactly as
                // the Access branch does.
                SqlDataReader dr = sqlcon.readCause(Int32.Parse(FMID));
                DataTable dtCause = new DataTable();
                dtCause.Load(dr);
                bool flagDisplay = false;

                foreach (DataRow rw in dtCause.Rows)
                {

                    int CID = Convert.ToInt32(rw["CauseID"]);
                    dgvCauseAction.Rows.Add();
                    dgvCauseAction.Rows[NoOfRows].Cells["CauseDescription"].Value = ReplaceUnderscore_SingleQuotes(rw["CauseDescription"].ToString());
                    dgvCauseAction.Rows[NoOfRows].Cells["CauseDescription"].Tag = CID;
                    dgvCauseAction.Rows[NoOfRows].Cells["CCPrevention"].Value = ReplaceUnderscore_SingleQuotes(rw["PrevControl"].ToString());
                    if (int.Parse(rw["Occurance"].ToString()) == 0)
                        dgvCauseAction.Rows[NoOfRows].Cells["COccurance"].Value = "";
                    else
                        dgvCauseAction.Rows[NoOfRows].Cells["COccurance"].Value = rw["Occurance"];
                    dgvCauseAction.Rows[NoOfRows].Cells["COccurance"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dgvCauseAction.Rows[NoOfRows].Cells["CCDetection"].Value = ReplaceUnderscore_SingleQuotes(rw["DetControl"].ToString());
                    if (int.Parse(rw["Detection"].ToString()) == 0)
                        dgvCauseAction.Rows[NoOfRows].Cells["CDetection"].Value = "";
                    else
                        dgvCauseAction.Rows[NoOfRows].Cells["CDetection"].Value = rw["Detection"];
                    dgvCauseAction.Rows[NoOfRows].Cells["CDetection"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                    // Same product as for Access. With MaxSev clamped to 0, every cause here also
                    // gets RPN 0 and a blank cell.
                    int RPN = MaxSev * int.Parse(rw["Occurance"].ToString()) * int.Parse(rw["Detection"].ToString());
                    if (RPN == 0)
                        dgvCauseAction.Rows[NoOfRows].Cells["CCRPN"].Value = "";
                    else
                        dgvCauseAction.Rows[NoOfRows].Cells["CCRPN"].Value = RPN;

                    dgvCauseAction.Rows[NoOfRows].Cells["CCRPN"].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvCauseAction.Rows[NoOfRows].Tag = CID;

                    // The RPN is stored back per cause on each bind, as in the Access branch.
                    SqlCommand cmd = sqlcon.updateCauseRPN(RPN, CID, Int32.Parse(FMID));
                    cmd.ExecuteNonQuery();

                    DataTable dt = CauseInner(CID);
                    if (dt.Rows.Count != 0)
                    {
                        DataGridViewButtonCell BtnPlusMinus = new DataGridViewButtonCell();
                        BtnPlusMinus.Value = "+";
                        SetCell(dgvCauseAction.Rows[NoOfRows], "BtnPlusMinus", BtnPlusMinus);
                    }
                    NoOfRows++;
                    for (i = 0; i < dt.Rows.Count; i++)
                    {
                        if (NoOfRows == 1)
                        {
                            flagDisplay = true;
                            dgvCauseAction.Rows[NoOfRows - 1].Cells["BtnPlusMinus"].Value = "-";
                        }
                        dgvCauseAction.Rows.Add();
                        dgvCauseAction.Rows[NoOfRows].Cells["RecAction"].Value = ReplaceUnderscore_SingleQuotes(dt.Rows[i][1].ToString());
                        dgvCauseAction.Rows[NoOfRows].DefaultCellStyle.ForeColor = Color.RoyalBlue;
                        
                        if (int.Parse(dt.Rows[i][2].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["RespPerson"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["RespPerson"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(int.Parse(dt.Rows[i][2].ToString())));
                        
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            if (Convert.ToDateTime(dt.Rows[i][3]).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                dgvCauseAction.Rows[NoOfRows].Cells["TargetDate"].Value = "";
                            else
                                dgvCauseAction.Rows[NoOfRows].Cells["TargetDate"].Value = Convert.ToDateTime(dt.Rows[i][3]).ToShortDateString();
                            dgvCauseAction.Rows[NoOfRows].Cells["ActionTaken"].Value = ReplaceUnderscore_SingleQuotes(dt.Rows[i][4].ToString());
                            
                            if (Convert.ToDateTime(dt.Rows[i][5]).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                dgvCauseAction.Rows[NoOfRows].Cells["ActionDate"].Value = "";
                            else
                                dgvCauseAction.Rows[NoOfRows].Cells["ActionDate"].Value = Convert.ToDateTime(dt.Rows[i][5]).ToShortDateString();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            if (Convert.ToDateTime(dt.Rows[i][3]).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                dgvCauseAction.Rows[NoOfRows].Cells["TargetDate"].Value = "";
                            else
                                dgvCauseAction.Rows[NoOfRows].Cells["TargetDate"].Value = Convert.ToDateTime(dt.Rows[i][3]).ToShortDateString();

                            dgvCauseAction.Rows[NoOfRows].Cells["ActionTaken"].Value = ReplaceUnderscore_SingleQuotes(dt.Rows[i][4].ToString());

                            if (Convert.ToDateTime(dt.Rows[i][5]).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                dgvCauseAction.Rows[NoOfRows].Cells["ActionDate"].Value = "";
                            else
                                dgvCauseAction.Rows[NoOfRows].Cells["ActionDate"].Value = Convert.ToDateTime(dt.Rows[i][5]).ToShortDateString();
                        }

                        if (int.Parse(dt.Rows[i][6].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["Severity"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["Severity"].Value = dt.Rows[i][6];
                        dgvCauseAction.Rows[NoOfRows].Cells["Severity"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        if (int.Parse(dt.Rows[i][7].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["Occurance"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["Occurance"].Value = dt.Rows[i][7];
                        dgvCauseAction.Rows[NoOfRows].Cells["Occurance"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        if (int.Parse(dt.Rows[i][8].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["Detection"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["Detection"].Value = dt.Rows[i][8];

                        dgvCauseAction.Rows[NoOfRows].Cells["Detection"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;


                        if (int.Parse(dt.Rows[i][9].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["RPN"].Value = "";
                        else
                            dgvCauseAction.Rows[NoOfRows].Cells["RPN"].Value = dt.Rows[i][9];

                        dgvCauseAction.Rows[NoOfRows].Cells["RPN"].Style.Alignment = DataGridViewContentAlignment.MiddleRight;

                        if (int.Parse(dt.Rows[i][10].ToString()) == 0)
                            dgvCauseAction.Rows[NoOfRows].Cells["Status"].Value = "Complete";
                        else if (int.Parse(dt.Rows[i][10].ToString()) == 1)
                            dgvCauseAction.Rows[NoOfRows].Cells["Status"].Value = "Active";

                        // Same "CauseID_ActionID" text tag as in the Access branch, so code
                        // reading row tags need not know which store filled the grid.
                        dgvCauseAction.Rows[NoOfRows].Tag = CID + "_" + dt.Rows[i][0];

                        if (flagDisplay) dgvCauseAction.Rows[NoOfRows].Visible = true; else dgvCauseAction.Rows[NoOfRows].Visible = false;

                        dgvCauseAction.Rows[NoOfRows].DefaultCellStyle.BackColor = SystemColors.Info;

                        NoOfRows++;
                    }
                    flagDisplay = false;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }

            // Mono leaves a refilled grid without a current cell; the handlers that rebind read
            // CurrentRow right after, so the first cell is made current, as .NET does.
            if (dgvCauseAction.CurrentCell == null && dgvCauseAction.Rows.Count > 0)
                dgvCauseAction.CurrentCell = dgvCauseAction.Rows[0].Cells[0];

            #region Display Order Cause
            // Causes are numbered 0, 1, 2 and onward in grid order. Each one is located by the
            // FMID setting and its description text, converted with
            // ReplaceSingleQuotes_Underscore, rather than by its CauseID.
            x = 0;
            for (i = 0; i < dgvCauseAction.Rows.Count; i++)
            {
                // A non-null CauseDescription marks a cause row. Action rows are skipped, so x
                // counts causes only.
                if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                {
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand cmd = con.updatecauseDisplayOrder(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FMID.ToString()), ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["CauseDescription"].Value.ToString()), x);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                        x++;
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand cmd = sqlcon.updatecauseDisplayOrder(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FMID.ToString()), ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["CauseDescription"].Value.ToString()), x);
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        x++;
                    }
                }
            }
            #endregion

            #region Display Order Action
            // Actions share one counter across all causes, and it does not restart per cause. For
            // example, a cause A with two actions and a cause B with one action give orders 0, 1,
            // 2.
            x = 0;
            int CauseID = 0;
            for (i = 0; i < dgvCauseAction.Rows.Count; i++)
            {
                // A cause row only updates CauseID, taken from the description cell Tag. Each
                // following action row is then stored under the most recent cause above it, which
                // is the cause it was bound beneath.
                if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                    CauseID = Convert.ToInt32(dgvCauseAction.Rows[i].Cells["CauseDescription"].Tag.ToString());
                else
                {
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The action is located by cause id, the FMID setting and its text,
                        // converted with ReplaceSingleQuotes_Underscore. The connection is closed
                        // after each single update.
                        OleDbCommand cmd = con.updateactionDisplayOrder(CauseID, Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FMID.ToString()), ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["RecAction"].Value.ToString()), x);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                        x++;
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand cmd = sqlcon.updateactionDisplayOrder(CauseID, Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FMID.ToString()), ReplaceSingleQuotes_Underscore(dgvCauseAction.Rows[i].Cells["RecAction"].Value.ToString()), x);
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        x++;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Puts cell in place of the row's cell of that column. Mono's cell collection inserts on
        /// assignment, so the cell pushed one place on is taken out again.
        /// </summary>
        internal static void SetCell(DataGridViewRow row, string column, DataGridViewCell cell)
        {
            // The column is found by name, so callers need not know its position; the row must
            // belong to a grid, since the column comes from row.DataGridView. Worked example: with
            // 12 columns and a cell set at index 0, an inserting collection holds 13 cells with
            // the old cell pushed to index 1, and that one is removed. Where assignment replaces,
            // the count stays 12 and nothing is removed.
            int i = row.DataGridView.Columns[column].Index;
            row.Cells[i] = cell;
            if (row.Cells.Count > row.DataGridView.Columns.Count)
                row.Cells.RemoveAt(i + 1);
        }

        /// <summary>
        /// Builds an 11-column table of one cause's actions. CauseBindData reads these columns by
        /// index, so their order here must not change unless those indexes change with it. An empty
        /// table, with columns, is returned when the cause has no actions or the Database setting
        /// matches neither store.
        /// </summary>
        protected DataTable CauseInner(int CauseID)
        {
            DataTable dt = new DataTable();
            {
                dt.Columns.Add("ActionID", typeof(int));
                dt.Columns.Add("RecAction", typeof(string));
                // RespPerson is typed as string even though it holds an id. CauseBindData parses
                // it, and likewise Severity, Occurance, Detection, RPN and Status, with int.Parse.
                dt.Columns.Add("RespPerson", typeof(string));
                // Both date columns are typed DateTime, so the store values must convert to dates
                // when the rows are added.
                dt.Columns.Add("TargetDate", typeof(DateTime));
                dt.Columns.Add("ActionTaken", typeof(string));
                dt.Columns.Add("ActionDate", typeof(DateTime));
                dt.Columns.Add("Severity", typeof(string));
                dt.Columns.Add("Occurance", typeof(string));
                dt.Columns.Add("Detection", typeof(string));
                dt.Columns.Add("RPN", typeof(string));
                dt.Columns.Add("Status", typeof(string));
            }
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                // Reader fields are copied by name into the table's own column names, for example
                // ReccActionDescription into RecAction and CompletionStatus into Status. Only the
                // reader is closed here; CauseBindData closes the connection after its own loop.
                OleDbDataReader drA = con.readAction(CauseID);
                while (drA.Read())
                {
                    DataRow RR = dt.NewRow();
                    RR["ActionID"] = Convert.ToInt32(drA["ActionID"]);
                    RR["RecAction"] = drA["ReccActionDescription"];
                    RR["RespPerson"] = drA["ResponsiblePerson"];
                    RR["TargetDate"] = drA["TargetDate"];
                    RR["ActionTaken"] = drA["ActionTaken"];
                    RR["ActionDate"] = drA["ActionDate"];
                    RR["Severity"] = drA["Severity"];
                    RR["Occurance"] = drA["Occurance"];
                    RR["Detection"] = drA["Detection"];
                    RR["RPN"] = drA["RPN"];
                    RR["Status"] = drA["CompletionStatus"];
                    dt.Rows.Add(RR);
                }
                drA.Close();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                // The SQL branch copies the same fields in the same way, so callers get one table
                // shape from either store.
                SqlDataReader drA = sqlcon.readAction(CauseID);
                while (drA.Read())
                {
                    DataRow RR = dt.NewRow();
                    RR["ActionID"] = Convert.ToInt32(drA["ActionID"]);
                    RR["RecAction"] = drA["ReccActionDescription"];
                    RR["RespPerson"] = drA["ResponsiblePerson"];
                    RR["TargetDate"] = drA["TargetDate"];
                    RR["ActionTaken"] = drA["ActionTaken"];
                    RR["ActionDate"] = drA["ActionDate"];
                    RR["Severity"] = drA["Severity"];
                    RR["Occurance"] = drA["Occurance"];
                    RR["Detection"] = drA["Detection"];
                    RR["RPN"] = drA["RPN"];
                    RR["Status"] = drA["CompletionStatus"];
                    dt.Rows.Add(RR);
                }
                drA.Close();
            }
            return dt;
        }

        /// <summary>
        /// Only clicks in column index 0 are acted on, and only when that row's BtnPlusMinus cell
        /// has a value, which CauseBindData sets just on causes that have actions.
        /// </summary>
        private void dgvCauseAction_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int rw = e.RowIndex;
                int cl = e.ColumnIndex;
                if (cl == 0)
                {
                    if (dgvCauseAction.Rows[rw].Cells["BtnPlusMinus"].Value != null)
                    {
                        // "+" means expand. All the action columns are made visible for the whole
                        // grid, the button flips to "-", and rows below are shown until the next
                        // row with a CauseDescription value or the end of the grid.
                        if (dgvCauseAction.Rows[rw].Cells["BtnPlusMinus"].Value.ToString().Equals("+"))
                        {
                            dgvCauseAction.Columns["RecAction"].Visible = true;
                            dgvCauseAction.Columns["RespPerson"].Visible = true;
                            dgvCauseAction.Columns["TargetDate"].Visible = true;
                            dgvCauseAction.Columns["ActionTaken"].Visible = true;
                            dgvCauseAction.Columns["ActionDate"].Visible = true;
                            dgvCauseAction.Columns["Severity"].Visible = true;
                            dgvCauseAction.Columns["Occurance"].Visible = true;
                            dgvCauseAction.Columns["Detection"].Visible = true;
                            dgvCauseAction.Columns["RPN"].Visible = true;
                            dgvCauseAction.Columns["Status"].Visible = true;
                            dgvCauseAction.Rows[rw].Cells["BtnPlusMinus"].Value = "-";
                            for (int i = rw + 1; i < dgvCauseAction.Rows.Count; i++)
                            {
                                // A row with a description is the next cause, so the walk stops
                                // there. Only this cause's own action rows are touched.
                                if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                                {
                                    break;
                                }
                                dgvCauseAction.Rows[i].Visible = true;
                            }
                        }
                        else
                        {
                            // "-" means collapse. This cause's action rows are hidden and its
                            // button goes back to "+". The action columns stay visible even when
                            // every cause is collapsed.
                            dgvCauseAction.Rows[rw].Cells["BtnPlusMinus"].Value = "+";
                            for (int i = rw + 1; i < dgvCauseAction.Rows.Count; i++)
                            {
                                if (dgvCauseAction.Rows[i].Cells["CauseDescription"].Value != null)
                                {
                                    break;
                                }
                                dgvCauseAction.Rows[i].Visible = false;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception raised while toggling runs removemasterentry before ex.Message is
                // shown in an error box.
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Fills the dgvFMEA grid on the home page with FMEA header rows whenever the user picks an entry
 * in the cmbPDAll combo box. The "Design FMEAs", "Process FMEAs" and "All" entries each run two
 * phases. The first phase lists header rows from a type-specific or untyped query. The second
 * appends rows for every FmeaID that selectFMEAsForUser returns for the current user. Any other
 * entry runs only a per-user phase built on readSelectedFMEADetails. Each phase goes through
 * either the OleDb helper con or the SqlClient helper sqlcon, chosen by the Database setting, and
 * the grid's selection handler is re-run once the rows are in place.
 */
namespace FMEAWindows
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.Data.OleDb;
    using System.Data.SqlClient;

    public partial class frmHomePage : Form
    {
        /// <summary>
        /// Rebuilds the grid for the chosen filter. The grid is cleared, then rows are added with a
        /// counter x that is shared by both phases, so the user-specific rows always land after the
        /// general ones. The connection is closed only after the user phase, with CloseConnection
        /// on the helper that was used.
        /// </summary>
        private void cmbPDAll_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem must be non-null here, since ToString is called on it directly. Each
            // branch compares against an exact display string, so a renamed combo entry falls
            // through to the final else branch.
            if (cmbPDAll.SelectedItem.ToString() == "Design FMEAs")
            {
                // x is the index of the next grid row to fill. It stays valid only because the
                // grid is emptied first, so row x is always the row that Rows.Add just created.
                int x = 0;
                dgvFMEA.Rows.Clear();

                int userId;

                // Only the exact values "AccessDB" and "SqlDB" load anything. With any other value
                // the grid is left empty, but the user id below is still parsed.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Only this first Access read is wrapped in a try. If it fails, the message is
                    // shown and execution continues into the user phase, with x left at however
                    // many rows were added before the error.
                    try
                    {
                        // The "D" type code asks the helper for design FMEA headers only.
                        OleDbDataReader rdr = con.readD_PHeaderDetails("D");
                        dgvFMEA.Rows.Clear();
                        while (rdr.Read())
                        {
                            // Rows.Add() appends an empty row, and the cells are then filled by
                            // index. A grid cell that is not set here stays empty.
                            dgvFMEA.Rows.Add();

                            // The raw FmeaID value is stored in a hidden-by-name column, so later
                            // code can identify the record without parsing the visible number.
                            dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];

                            // The type label is fixed for this branch instead of being read from
                            // the row, because the query is already filtered to "D".
                            dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";

                            dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                            // Free-text fields pass through ReplaceUnderscore_SingleQuotes before
                            // display. The other columns are shown unchanged.
                            dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());

                            dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                            // A DBNull KeyDate makes Convert.ToDateTime throw
                            // InvalidCastException. The date is shown in the current culture's
                            // short format, so the text in the grid differs between machines.
                            dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();

                            x++;

                        }
                        // The general reader is closed before the user-specific queries open
                        // readers of their own.
                        rdr.Close();
                    }
                    catch (Exception ex)
                    {
                        // The Hand icon gives the standard stop/error glyph. No rollback happens,
                        // so rows added before the failure stay in the grid.
                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // Unlike the Access path, this read has no try, so a failure here propagates
                    // out of the event handler.
                    SqlDataReader rdr = sqlcon.readD_PHeaderDetails("D");
                    dgvFMEA.Rows.Clear();
                    while (rdr.Read())
                    {
                        dgvFMEA.Rows.Add();

                        dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];

                        dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";

                        dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                        dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                        dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                        dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();

                        x++;

                    }
                    rdr.Close();
                }

                // UserID comes from application settings and must be an integer string, or
                // int.Parse throws FormatException.
                userId = int.Parse(Properties.Settings.Default.UserID.ToString());
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The Access user phase nests readers. While rdrUser is still open, a second
                    // reader is opened on con for each of the user's FmeaIDs.
                    OleDbDataReader rdrUser = con.selectFMEAsForUser(userId);
                    while (rdrUser.Read())
                    {


                        // The user's FmeaID is round-tripped through string to int, so a
                        // non-numeric or null value throws here.
                        int index = int.Parse(rdrUser["FmeaID"].ToString());
                        // Each per-user query can return zero or more rows, and all of them are
                        // appended. Nothing here removes a row already added by the first phase.
                        OleDbDataReader rdr = con.readD_PHeaderDetailsNR("D", index);
                        while (rdr.Read())
                        {
                            dgvFMEA.Rows.Add();


                            // x continues from the first phase. For example, 3 general rows leave
                            // x = 3. Two user FMEAs returning one row each then fill rows 3 and 4,
                            // and x ends at 5.
                            dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];

                            dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";

                            dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                            dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                            dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                            dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();
                            x++;

                        }
                        // Each per-FMEA reader is closed before the next FmeaID is read from
                        // rdrUser.
                        rdr.Close();

                    }
                    rdrUser.Close();

                    // The shared Access connection is closed only here, after both phases.
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader rdrUser = sqlcon.selectFMEAsForUser(userId);
                    // DataTable.Load reads the whole user result and closes the reader. The
                    // per-FMEA queries below therefore never run while the user result set is
                    // still open on sqlcon.
                    DataTable dt = new DataTable();
                    dt.Load(rdrUser);
                    // Iterating the loaded table means the number of per-FMEA queries equals the
                    // number of rows selectFMEAsForUser returned.
                    foreach (DataRow dr in dt.Rows)
                    {

                        int index = int.Parse(dr["FmeaID"].ToString());
                        SqlDataReader rdr = sqlcon.readD_PHeaderDetailsNR("D", index);
                        DataTable dt1 = new DataTable();
                        // The per-FMEA result is also materialised before any cells are written.
                        dt1.Load(rdr);
                        foreach (DataRow dr1 in dt1.Rows)
                        {
                            dgvFMEA.Rows.Add();


                            dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = dr1["FmeaID"];

                            dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";

                            dgvFMEA.Rows[x].Cells["FmeaNo"].Value = dr1["FmeaNo"];

                            dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(dr1["FmeaDescription"].ToString());
                            dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(dr1["PreparedBy"].ToString());

                            dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(dr1["KeyDate"]).ToShortDateString();
                            x++;

                        }
                        // Load has already closed this reader. The extra Close call has no further
                        // effect.
                        rdr.Close();
                    }
                    // rdrUser was closed by dt.Load, so this call likewise has no further effect.
                    rdrUser.Close();

                    sqlcon.CloseConnection();
                }

                // This block is reached only with at least two rows, because more than one
                // selected row implies Rows.Count >= 2. It then marks row 1 and then row 0 as
                // selected, in that order.
                if (dgvFMEA.SelectedRows.Count > 1)
                {
                    dgvFMEA.Rows[1].Selected = true;
                    dgvFMEA.Rows[0].Selected = true;
                }
                // The selection handler is invoked explicitly with this event's arguments, rather
                // than left to the grid's own SelectionChanged event after the rows are replaced.
                dgvFMEA_SelectionChanged(sender, e);
            }
            else if (cmbPDAll.SelectedItem.ToString() == "Process FMEAs")
            {
                // Same two-phase flow as the design branch, but the queries use the "P" type code,
                // the label is "Process FMEA", and the first Access read has no try/catch.
                int x = 0;
                dgvFMEA.Rows.Clear();

                int userId;

                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // "P" restricts the general query to process FMEA headers.
                    OleDbDataReader rdr = con.readD_PHeaderDetails("P");
                    dgvFMEA.Rows.Clear();
                    while (rdr.Read())
                    {
                        dgvFMEA.Rows.Add();

                        dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];


                        // The label is fixed because the query already filters on type.
                        dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                        dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                        dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                        dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                        dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();

                        x++;

                    }
                    rdr.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader rdr = sqlcon.readD_PHeaderDetails("P");
                    dgvFMEA.Rows.Clear();
                    while (rdr.Read())
                    {
                        dgvFMEA.Rows.Add();

                        dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];


                        dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                        dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                        dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                        dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                        dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();

                        x++;

                    }
                    rdr.Close();
                }


                // Parsed after the general phase, so a bad UserID setting fails only once those
                // rows have already been shown.
                userId = int.Parse(Properties.Settings.Default.UserID.ToString());
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader rdrUser = con.selectFMEAsForUser(userId);
                    while (rdrUser.Read())
                    {

                        int index = int.Parse(rdrUser["FmeaID"].ToString());
                        // The same type code is passed to the per-user query, so user rows of the
                        // other type are not added in this branch.
                        OleDbDataReader rdr = con.readD_PHeaderDetailsNR("P", index);
                        while (rdr.Read())
                        {
                            dgvFMEA.Rows.Add();


                            dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];

                            dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                            dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                            dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                            dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                            dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();
                            x++;

                        }
                        rdr.Close();

                    }
                    rdrUser.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The user result is again buffered in a DataTable before any nested query
                    // runs.
                    SqlDataReader rdrUser = sqlcon.selectFMEAsForUser(userId);
                    DataTable dt = new DataTable();
                    dt.Load(rdrUser);
                    foreach (DataRow dr in dt.Rows)
                    {

                        int index = int.Parse(dr["FmeaID"].ToString());
                        SqlDataReader rdr = sqlcon.readD_PHeaderDetailsNR("P", index);
                        DataTable dt1 = new DataTable();
                        dt1.Load(rdr);
                        foreach (DataRow dr1 in dt1.Rows)
                        {
                            dgvFMEA.Rows.Add();


                            dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = dr1["FmeaID"];

                            dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                            dgvFMEA.Rows[x].Cells["FmeaNo"].Value = dr1["FmeaNo"];

                            dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(dr1["FmeaDescription"].ToString());
                            dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(dr1["PreparedBy"].ToString());

                            dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(dr1["KeyDate"]).ToShortDateString();
                            x++;

                        }
                        rdr.Close();
                    }
                    rdrUser.Close();
                    sqlcon.CloseConnection();
                }
                // The same selection adjustment as the design branch applies here.
                if (dgvFMEA.SelectedRows.Count > 1)
                {
                    dgvFMEA.Rows[1].Selected = true;
                    dgvFMEA.Rows[0].Selected = true;
                }
                dgvFMEA_SelectionChanged(sender, e);
            }
            else if (cmbPDAll.SelectedItem.ToString() == "All")
            {
                // The "All" branch uses untyped queries and derives the label from each row's
                // FMEAType column.
                int x = 0;
                dgvFMEA.Rows.Clear();

                int userId;

                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // readHeaderDetails takes no type code, so both design and process headers
                    // come back in one result.
                    OleDbDataReader rdr = con.readHeaderDetails();
                    dgvFMEA.Rows.Clear();

                    while (rdr.Read())
                    {
                        dgvFMEA.Rows.Add();

                        dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];

                        // Only the exact code "D" maps to "Design FMEA". Any other value,
                        // including an empty or DBNull type, which ToString turns into "", is
                        // labelled "Process FMEA".
                        string FMEATypeDB = rdr["FMEAType"].ToString();
                        if (FMEATypeDB == "D")
                            dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";
                        else
                            dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                        dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                        dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                        dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                        dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();
                        x++;
                    }
                    rdr.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader rdr = sqlcon.readHeaderDetails();
                    dgvFMEA.Rows.Clear();

                    while (rdr.Read())
                    {
                        dgvFMEA.Rows.Add();

                        dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];

                        string FMEATypeDB = rdr["FMEAType"].ToString();
                        if (FMEATypeDB == "D")
                            dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";
                        else
                            dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                        dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                        dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                        dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                        dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();
                        x++;
                    }
                    rdr.Close();
                }

                userId = int.Parse(Properties.Settings.Default.UserID.ToString());
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader rdrUser = con.selectFMEAsForUser(userId);
                    while (rdrUser.Read())
                    {


                        int index = int.Parse(rdrUser["FmeaID"].ToString());
                        // The untyped per-user query takes only the FmeaID, so the user's FMEAs of
                        // either type are appended.
                        OleDbDataReader rdr = con.readHeaderDetailsNR(index);
                        while (rdr.Read())
                        {
                            dgvFMEA.Rows.Add();


                            dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];

                            string FMEATypeDB = rdr["FMEAType"].ToString();
                            if (FMEATypeDB == "D")
                                dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";
                            else
                                dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                            dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                            dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                            dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                            dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();
                            x++;

                        }
                        rdr.Close();

                    }
                    rdrUser.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader rdrUser = sqlcon.selectFMEAsForUser(userId);
                    DataTable dt = new DataTable();
                    // Buffering the user list here lets readHeaderDetailsNR run once per row
                    // without overlapping readers.
                    dt.Load(rdrUser);
                    foreach (DataRow dr in dt.Rows)
                    {


                        int index = int.Parse(dr["FmeaID"].ToString());
                        SqlDataReader rdr = sqlcon.readHeaderDetailsNR(index);
                        DataTable dt1 = new DataTable();
                        dt1.Load(rdr);
                        foreach (DataRow dr1 in dt1.Rows)
                        {
                            dgvFMEA.Rows.Add();


                            dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = dr1["FmeaID"];

                            // The same "D"-or-else mapping is applied to each buffered row.
                            string FMEATypeDB = dr1["FMEAType"].ToString();
                            if (FMEATypeDB == "D")
                                dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";
                            else
                                dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                            dgvFMEA.Rows[x].Cells["FmeaNo"].Value = dr1["FmeaNo"];

                            dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(dr1["FmeaDescription"].ToString());
                            dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(dr1["PreparedBy"].ToString());

                            dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(dr1["KeyDate"]).ToShortDateString();
                            x++;

                        }
                        rdr.Close();
                    }
                    rdrUser.Close();
                    sqlcon.CloseConnection();
                }

                // Row 0 is marked last, after row 1.
                if (dgvFMEA.SelectedRows.Count > 1)
                {
                    dgvFMEA.Rows[1].Selected = true;
                    dgvFMEA.Rows[0].Selected = true;
                }
                dgvFMEA_SelectionChanged(sender, e);
            }
            else
            {
                // Any other combo entry shows only the current user's FMEAs. x starts at 0 here,
                // and there is no general phase before this user phase.
                int userId = int.Parse(Properties.Settings.Default.UserID.ToString());
                int x = 0;

                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The grid is cleared only after selectFMEAsForUser returns. If that call
                    // throws, the previous rows stay visible.
                    OleDbDataReader rdrUser = con.selectFMEAsForUser(userId);
                    dgvFMEA.Rows.Clear();
                    while (rdrUser.Read())
                    {
                        int FmeaID = int.Parse(rdrUser["FmeaID"].ToString());
                        // readSelectedFMEADetails is untyped, so the row's FMEAType column again
                        // decides the label.
                        OleDbDataReader rdr = con.readSelectedFMEADetails(FmeaID);
                        while (rdr.Read())
                        {
                            dgvFMEA.Rows.Add();

                            dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];

                            // Convert.ToString returns an empty string for DBNull, so a missing
                            // type falls through to "Process FMEA".
                            string FMEATypeDB = Convert.ToString(rdr["FMEAType"]);
                            if (FMEATypeDB == "D")
                                dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";
                            else
                                dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                            dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                            dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                            dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                            dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();
                            x++;
                        }
                        rdr.Close();
                    }
                    rdrUser.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader rdrUser = sqlcon.selectFMEAsForUser(userId);
                    DataTable dt = new DataTable();
                    dt.Load(rdrUser);
                    // Here the grid is cleared after the user list is buffered, which gives the
                    // same end result as clearing first.
                    dgvFMEA.Rows.Clear();
                    foreach (DataRow dr in dt.Rows)
                    {
                        int FmeaID = int.Parse(dr["FmeaID"].ToString());
                        // The outer result is already buffered, so this inner SqlDataReader is
                        // read directly without its own DataTable.
                        SqlDataReader rdr = sqlcon.readSelectedFMEADetails(FmeaID);
                        while (rdr.Read())
                        {
                            dgvFMEA.Rows.Add();

                            dgvFMEA.Rows[x].Cells["dgv_FmeaID"].Value = rdr["FmeaID"];

                            string FMEATypeDB = Convert.ToString(rdr["FMEAType"]);
                            if (FMEATypeDB == "D")
                                dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Design FMEA";
                            else
                                dgvFMEA.Rows[x].Cells["FMEAType"].Value = "Process FMEA";

                            dgvFMEA.Rows[x].Cells["FmeaNo"].Value = rdr["FmeaNo"];

                            dgvFMEA.Rows[x].Cells["FmeaDesc"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["FmeaDescription"].ToString());
                            dgvFMEA.Rows[x].Cells["PreparedBy"].Value = this.ReplaceUnderscore_SingleQuotes(rdr["PreparedBy"].ToString());

                            dgvFMEA.Rows[x].Cells["KeyDate"].Value = Convert.ToDateTime(rdr["KeyDate"]).ToShortDateString();
                            x++;
                        }
                        // Each per-FMEA SQL reader must be closed before the next iteration issues
                        // another query through sqlcon.
                        rdr.Close();
                    }
                    rdrUser.Close();
                    sqlcon.CloseConnection();
                }
                // The same two-row selection adjustment applies, after only user rows were added.
                if (dgvFMEA.SelectedRows.Count > 1)
                {
                    dgvFMEA.Rows[1].Selected = true;
                    dgvFMEA.Rows[0].Selected = true;
                }
                // The selection handler runs even when no rows were added, with the same sender
                // and event arguments.
                dgvFMEA_SelectionChanged(sender, e);
            }        
        }
    }
}

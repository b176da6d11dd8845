/*
 * Builds the cause and action rows of a Stimulsoft table report for the FMEA tree form, and opens
 * the session notes dialog. FindInnerCause reads the actions of one cause from Access through
 * OleDb or from SQL Server through SqlClient, chosen by Settings.Default.Database. It writes each
 * action's text, dates, ratings and status into successive table cells through setdatacell.
 * setdatacell takes the cell at the shared dataindex position in stitable.Components, styles and
 * places it, then advances dataindex, so the order of calls decides which cell receives which
 * value. FindCauseInner walks the same action rows only to add to the shared Cntrow counter.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using FMEAWindows.Properties;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

namespace FMEAWindows
{
    public partial class frmFMEATree : Form
    {
        /// <summary>
        /// Writes the action columns for every action of CauseID. All cells come from setdatacell
        /// in a fixed order, so each call consumes the next cell of stitable. Columns are laid out
        /// by left offset and width: the cause columns run from 0 to 6.5 (0.8, 0.5, 0.7, 0.6, 0.6,
        /// 0.2, 0.4, 0.6, 0.6, 0.2, 0.6, 0.2, 0.5 wide), and the action columns follow at 6.5, 7.3,
        /// 8.1, 8.9, 9.1, 9.3, 9.5 and 9.9, ending at 10.4.
        /// </summary>
        protected void FindInnerCause(int CauseID)
        {
            // Set after the first action row, so later rows know they must also write the cause
            // columns.
            bool IsNotFirstRow = false;
            // Stays false when the cause has no actions, which triggers the block of blank action
            // cells at the end.
            bool Isvalid = false;
            // Only the exact strings "AccessDB" and "SqlDB" select a backend; any other setting
            // writes nothing but the blank cells.
            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader rInner = con.readAction(CauseID);
                while (rInner.Read())
                {
                    Isvalid = true;
                    // The first action writes only the eight action cells starting at left 6.5; no
                    // cells left of 6.5 are written here for that row.
                    if (IsNotFirstRow == false)
                    {
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(rInner["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                        string targetdate1 = "";
                        // Access stores 1001/01/01 as the "no date" value, so a target date equal
                        // to it prints as an empty string. Dates are compared through
                        // ToShortDateString, so only the calendar day matters.
                        if (Convert.ToDateTime(rInner["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                            targetdate1 = "";
                        else
                            targetdate1 = Convert.ToDateTime(rInner["TargetDate"].ToString()).ToShortDateString();
                        // A ResponsiblePerson of 0 means no person. The cell then holds a space
                        // and the target date; otherwise it holds the person's display name,
                        // looked up through con, followed by a line break and the date.
                        if (int.Parse(rInner["ResponsiblePerson"].ToString()) == 0)
                        {
                            setdatacell(dataCell, " " + targetdate1, 0.8, 7.3, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(rInner["ResponsiblePerson"].ToString()))) + " \n" + targetdate1, 0.8, 7.3, dataindex);
                        }
                        string actiondate1 = "";
                        if (Convert.ToDateTime(rInner["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                            actiondate1 = "";
                        else
                            actiondate1 = Convert.ToDateTime(rInner["ActionDate"].ToString()).ToShortDateString();

                        // Action taken and its date share one cell, separated by two spaces; a
                        // sentinel date leaves only the text and the spaces.
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(rInner["ActionTaken"].ToString()) + "  " + actiondate1, 0.8, 8.1, dataindex);

                        // A rating of 0 prints as an empty cell rather than "0". The same rule
                        // holds for Occurance, Detection and RPN below. Each field is parsed with
                        // int.Parse, so a non-numeric value throws.
                        if (int.Parse(rInner["Severity"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, rInner["Severity"].ToString(), 0.2, 8.9, dataindex);
                        }
                        if (int.Parse(rInner["Occurance"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, rInner["Occurance"].ToString(), 0.2, 9.1, dataindex);
                        }
                        if (int.Parse(rInner["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, rInner["Detection"].ToString(), 0.2, 9.3, dataindex);
                        }
                        if (int.Parse(rInner["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                            dataCell.TextOptions.Angle = 90;
                        }

                        else
                        {
                            setdatacell(dataCell, rInner["RPN"].ToString(), 0.4, 9.5, dataindex);
                            dataCell.TextOptions.Angle = 90;
                        }
                        // A CompletionStatus of 0 prints "Complete" and 1 prints "Active"; for any
                        // other value no status cell is written.
                        if (int.Parse(rInner["CompletionStatus"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                        }
                        else if (int.Parse(rInner["CompletionStatus"].ToString()) == 1)
                        {
                            setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
                        }
                        IsNotFirstRow = true;
                    }
                    else
                    {
                        // Every later action starts a new row. The cause-level fields held on the
                        // form (item or process name, function, requirement, failure mode, effect,
                        // severity, classification, cause, controls, occurrence, detection and
                        // RPN) are written again at offsets 0 to 6.0. Example: a cause with three
                        // actions writes 8 cells for the first action and 21 for each of the other
                        // two.
                        setdatacell(dataCell, itemorprocessname, 0.8, 0, dataindex);
                        setdatacell(dataCell, function, 0.5, 0.8, dataindex);
                        setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);
                        setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);
                        setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);
                        setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);
                        setdatacell(dataCell, classification, 0.4, 3.4, dataindex);
                        setdatacell(dataCell, PCF, 0.6, 3.8, dataindex);
                        setdatacell(dataCell, CPCP, 0.6, 4.4, dataindex);
                        setdatacell(dataCell, Occ, 0.2, 5.0, dataindex);
                        setdatacell(dataCell, CPCD, 0.6, 5.2, dataindex);
                        setdatacell(dataCell, Det, 0.2, 5.8, dataindex);
                        setdatacell(dataCell, RPN, 0.5, 6.0, dataindex);
                        // From here on, the action cells repeat the first-row logic exactly, at
                        // the same offsets.
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(rInner["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                        string targetdate1 = "";
                        if (Convert.ToDateTime(rInner["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                            targetdate1 = "";
                        else
                            targetdate1 = Convert.ToDateTime(rInner["TargetDate"].ToString()).ToShortDateString();
                        if (int.Parse(rInner["ResponsiblePerson"].ToString()) == 0)
                            setdatacell(dataCell, " " + targetdate1, 0.8, 7.3, dataindex);
                        else
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(rInner["ResponsiblePerson"].ToString()))) + " \n" + targetdate1, 0.8, 7.3, dataindex);
                        string actiondate1 = "";
                        if (Convert.ToDateTime(rInner["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                            actiondate1 = "";
                        else
                            actiondate1 = Convert.ToDateTime(rInner["ActionDate"].ToString()).ToShortDateString();
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(rInner["ActionTaken"].ToString()) + "  " + actiondate1, 0.8, 8.1, dataindex);
                        if (int.Parse(rInner["Severity"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                        else
                            setdatacell(dataCell, rInner["Severity"].ToString(), 0.2, 8.9, dataindex);
                        if (int.Parse(rInner["Occurance"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                        else
                            setdatacell(dataCell, rInner["Occurance"].ToString(), 0.2, 9.1, dataindex);
                        if (int.Parse(rInner["Detection"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                        else
                            setdatacell(dataCell, rInner["Detection"].ToString(), 0.2, 9.3, dataindex);
                        if (int.Parse(rInner["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                            dataCell.TextOptions.Angle = 90;
                        }

                        else
                        {
                            setdatacell(dataCell, rInner["RPN"].ToString(), 0.4, 9.5, dataindex);
                            dataCell.TextOptions.Angle = 90;
                        }
                        if (int.Parse(rInner["CompletionStatus"].ToString()) == 0)
                            setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                        else if (int.Parse(rInner["CompletionStatus"].ToString()) == 1)
                            setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
                    }
                }
                // Closes the OleDb reader once all rows are read.
                rInner.Close();
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                // The SQL rows are loaded into a DataTable first, so the loop works on in-memory
                // rows.
                SqlDataReader r = sqlcon.readAction(CauseID);
                DataTable dt = new DataTable();

                // Loading DataTable from Database
                dt.Load(r);
                foreach (DataRow rUser in dt.Rows)
                {
                    Isvalid = true;
                    if (IsNotFirstRow == false)
                    {

                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(rUser["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                        string targetdate1 = "";
                        // On SQL Server the "no date" value is 1753/01/01 instead of the Access
                        // sentinel, and a matching date prints as empty.
                        if (Convert.ToDateTime(rUser["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                            targetdate1 = "";
                        else
                            targetdate1 = Convert.ToDateTime(rUser["TargetDate"].ToString()).ToShortDateString();
                        if (int.Parse(rUser["ResponsiblePerson"].ToString()) == 0)
                        {
                            setdatacell(dataCell, " " + targetdate1, 0.8, 7.3, dataindex);
                        }
                        else
                        {
                            // Unlike the Access branch, the display name and the target date are
                            // separated by two spaces rather than a line break.
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(int.Parse(rUser["ResponsiblePerson"].ToString()))) + "  " + targetdate1, 0.8, 7.3, dataindex);
                        }

                        string actiondate1 = "";
                        if (Convert.ToDateTime(rUser["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                            actiondate1 = "";
                        else
                            actiondate1 = Convert.ToDateTime(rUser["ActionDate"].ToString()).ToShortDateString();
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(rUser["ActionTaken"].ToString()) + "  " + actiondate1, 0.8, 8.1, dataindex);
                        if (int.Parse(rUser["Severity"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                        else
                            setdatacell(dataCell, rUser["Severity"].ToString(), 0.2, 8.9, dataindex);
                        if (int.Parse(rUser["Occurance"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                        else
                            setdatacell(dataCell, rUser["Occurance"].ToString(), 0.2, 9.1, dataindex);
                        if (int.Parse(rUser["Detection"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                        else
                            setdatacell(dataCell, rUser["Detection"].ToString(), 0.2, 9.3, dataindex);
                        if (int.Parse(rUser["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                        }

                        else
                        {
                            setdatacell(dataCell, rUser["RPN"].ToString(), 0.4, 9.5, dataindex);
                        }
                        if (int.Parse(rUser["CompletionStatus"].ToString()) == 0)
                            setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                        else if (int.Parse(rUser["CompletionStatus"].ToString()) == 1)
                            setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);


                        IsNotFirstRow = true;
                    }
                    else
                    {
                        // The cause columns repeat here for each later SQL action row, with the
                        // same offsets and widths as in the Access branch.
                        setdatacell(dataCell, itemorprocessname, 0.8, 0, dataindex);
                        setdatacell(dataCell, function, 0.5, 0.8, dataindex);
                        setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);
                        setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);
                        setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);
                        setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);
                        setdatacell(dataCell, classification, 0.4, 3.4, dataindex);
                        setdatacell(dataCell, PCF, 0.6, 3.8, dataindex);
                        setdatacell(dataCell, CPCP, 0.6, 4.4, dataindex);
                        setdatacell(dataCell, Occ, 0.2, 5.0, dataindex);
                        setdatacell(dataCell, CPCD, 0.6, 5.2, dataindex);
                        setdatacell(dataCell, Det, 0.2, 5.8, dataindex);
                        setdatacell(dataCell, RPN, 0.5, 6.0, dataindex);
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(rUser["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                        string targetdate1 = "";
                        if (Convert.ToDateTime(rUser["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                            targetdate1 = "";
                        else
                            targetdate1 = Convert.ToDateTime(rUser["TargetDate"].ToString()).ToShortDateString();
                        if (int.Parse(rUser["ResponsiblePerson"].ToString()) == 0)
                            setdatacell(dataCell, " " + targetdate1, 0.8, 7.3, dataindex);
                        else
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(int.Parse(rUser["ResponsiblePerson"].ToString()))) + "  " + targetdate1, 0.8, 7.3, dataindex);
                        string actiondate1 = "";
                        if (Convert.ToDateTime(rUser["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                            actiondate1 = "";
                        else
                            actiondate1 = Convert.ToDateTime(rUser["ActionDate"].ToString()).ToShortDateString();
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(rUser["ActionTaken"].ToString()) + "  " + actiondate1, 0.8, 8.1, dataindex);

                        if (int.Parse(rUser["Severity"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                        else
                            setdatacell(dataCell, rUser["Severity"].ToString(), 0.2, 8.9, dataindex);
                        if (int.Parse(rUser["Occurance"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                        else
                            setdatacell(dataCell, rUser["Occurance"].ToString(), 0.2, 9.1, dataindex);
                        if (int.Parse(rUser["Detection"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                        else
                            setdatacell(dataCell, rUser["Detection"].ToString(), 0.2, 9.3, dataindex);
                        if (int.Parse(rUser["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                        }

                        else
                        {
                            setdatacell(dataCell, rUser["RPN"].ToString(), 0.4, 9.5, dataindex);
                        }
                        if (int.Parse(rUser["CompletionStatus"].ToString()) == 0)
                            setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                        else if (int.Parse(rUser["CompletionStatus"].ToString()) == 1)
                            setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
                    }
                }

            }
            // With no action rows, eight empty cells still fill the action columns. This keeps the
            // cell sequence and the column layout the same as for a cause that has actions.
            if (Isvalid == false)
            {

                setdatacell(dataCell, "", 0.8, 6.5, dataindex);
                setdatacell(dataCell, "", 0.8, 7.3, dataindex);
                setdatacell(dataCell, "", 0.8, 8.1, dataindex);
                setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                setdatacell(dataCell, "", 0.5, 9.9, dataindex);

            }
        }
        /// <summary>
        /// Counts the rows that FindInnerCause adds for this cause beyond the first. Only rows
        /// after the first increase Cntrow, so a cause with n actions adds n−1. Example: three
        /// actions add 2, and one or zero actions add nothing. The method reads the same data
        /// source as FindInnerCause but writes no cells.
        /// </summary>
        protected void FindCauseInner(int CauseID)
        {
            bool IsNotFirstRow = false;
            bool Isvalid = false;
            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader rInner = con.readAction(CauseID);
                while (rInner.Read())
                {
                    Isvalid = true;
                    if (IsNotFirstRow == false)
                    {
                        IsNotFirstRow = true;
                    }
                    else
                    {
                        // The first row shares the cause's existing row, so only later rows need
                        // an extra table row.
                        Cntrow++;
                    }
                }
                rInner.Close();
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader r = sqlcon.readAction(CauseID);
                DataTable dt = new DataTable();

                // Loading DataTable from Database
                dt.Load(r);
                foreach (DataRow rUser in dt.Rows)
                {
                    Isvalid = true;
                    if (IsNotFirstRow == false)
                    {
                        IsNotFirstRow = true;
                    }
                    else
                    {
                        Cntrow++;
                    }
                }
                // Closes the SQL reader after its rows have been copied into the DataTable.
                r.Close();
            }
        }
        /// <summary>
        /// Sets up one header cell with the given text and width. The cell gets a fixed height of
        /// 0.8, centred text and an 8-point font, one point smaller than the data cells.
        /// </summary>
        private void setheader(StiTableCell headerCell, string headertext, double cellwidth)
        {
            (headerCell as StiSimpleText).Text.Value = headertext;
            headerCell.Height = 0.8;
            (headerCell as StiText).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            (headerCell as StiText).VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            headerCell.Width = cellwidth;
            (headerCell as StiText).Font = new Font("Microsoft Sans Serif", 8);
        }

        /// <summary>
        /// Fills the cell at position data_index in stitable.Components, then increments the shared
        /// dataindex field. Callers pass dataindex itself, so successive calls fill successive
        /// cells. Example: with dataindex at 13, the call writes Components[13] and leaves
        /// dataindex at 14. The incoming dataCell argument is replaced at once, so its value is
        /// never used.
        /// </summary>
        public void setdatacell(StiTableCell dataCell, string datacelltext, double width, double left, int data_index)
        {

            // The cast with as yields null if the component at this index is not a table cell, and
            // the following member accesses would then throw.
            dataCell = stitable.Components[data_index] as StiTableCell;
            (dataCell as StiSimpleText).ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;
            (dataCell as StiSimpleText).Text.Value = datacelltext;
            (dataCell as StiText).VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            (dataCell as StiText).HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            (dataCell as StiText).Font = new Font("Microsoft Sans Serif", 9);
            // CanGrow together with word wrap lets long texts, such as multi-line names and dates,
            // make the cell taller instead of being clipped.
            dataCell.CanGrow = true;
            (dataCell as StiText).WordWrap = true;
            // Width and Left use the same report units as the offsets in FindInnerCause;
            // overlapping or gapped offsets would misalign the columns.
            dataCell.Width = width;
            dataCell.Left = left;
            dataindex++;

        }

        /// <summary>
        /// Opens the session notes dialog for the FMEA shown in this form and blocks until the
        /// dialog closes.
        /// </summary>
        private void btn_SessionNotes_Click(object sender, EventArgs e)
        {
            frmSessionNotes frm = new frmSessionNotes(IscloudLogin);
            // The FMEA identifier is taken from this form's Tag and passed as a string, so Tag
            // must be set before the button is used.
            frm.FMEAID = Convert.ToString(this.Tag);
            frm.FMEAName = txt_FMEANo.Text;
            frm.FMEADescription = txt_FMEAdesc.Text;
            frm.ShowDialog();
        }
    }

}

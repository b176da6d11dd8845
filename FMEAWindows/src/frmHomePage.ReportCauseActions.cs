/*
 * Renders the recommended actions of one cause into report cells, counts the extra report rows
 * those actions need, and deletes the selected FMEA from the home page grid. FindInnerCause and
 * FindCauseInner read the same action rows through con (Access over OleDb) or sqlcon (SQL Server),
 * chosen by the Database setting; with any other setting no rows are read. FindInnerCause puts the
 * first action into the action columns of the row at dataindex and writes each later action as a
 * full row, repeating cause-level values held in form fields such as itemorprocessname, PFM and
 * RPN. FindCauseInner adds one to Cntrow for each action after the first. Layout follows the form
 * flags flagA3 and flagA4, and every cell goes through setdatacell with the shared dataCell.
 */
using System;
using System.Data;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.Data.OleDb;

namespace FMEAWindows
{
    public partial class frmHomePage : Form
    {
        /// <summary>
        /// Writes every action of CauseID into report cells. The first action fills only the action
        /// columns of the cause's row. Each later action also rewrites the cause columns from the
        /// form fields, so every extra action row reads on its own. If the cause has no actions,
        /// the action columns are written blank. The A3 and A4 checks are independent, so when both
        /// flags are set both layouts are written.
        /// </summary>
        protected void FindInnerCause(int CauseID)
        {

            // flag records that at least one action row was read, which decides the blank fill at
            // the end. flag1 turns true after the first row, so later rows take the full-row
            // branch.
            bool flag = false, flag1 = false;
            // The string must match "AccessDB" or "SqlDB" exactly. Any other value skips both
            // branches, and the method falls through to the blank fill.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Rows are read straight from the live OleDb reader, one at a time, and the reader
                // is closed after the loop.
                OleDbDataReader oleDR = con.readAction(CauseID);



                while (oleDR.Read()) 
                {
                    flag = true;
                    // The first action shares its row with the cause data already written, so only
                    // the action columns are filled here.
                    if (flag1 == false)
                    {
                        // A3 layout: the action columns start at 11.5 and end with the status cell
                        // at 15.5.
                        if (flagA3)
                        {

                            // In every layout, each cell's fourth argument is the previous cell's
                            // fourth plus its third. For example, 11.5 + 1.1 = 12.6 and 12.6 + 0.9
                            // = 13.5, so the cells tile the row without gaps.
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR["ReccActionDescription"].ToString()), 1.1, 11.5, dataindex);
                            string TargetDate = "";
                            // The Access data marks an unset date with 1001/01/01. Both sides are
                            // compared as short date strings, so a match leaves the date blank. A
                            // null column becomes an empty string, and Convert.ToDateTime throws a
                            // FormatException on it, so each row needs a parseable TargetDate and
                            // ActionDate.
                            if (Convert.ToDateTime(oleDR["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                TargetDate = "";
                            else
                                TargetDate = Convert.ToDateTime(oleDR["TargetDate"].ToString()).ToShortDateString();
                            // A ResponsiblePerson of 0 means no one is assigned. The cell then
                            // holds a leading space and the date, and readDisplayName is skipped.
                            // The value must parse as an integer or int.Parse throws.
                            if (int.Parse(oleDR["ResponsiblePerson"].ToString()) == 0)
                            {
                                setdatacell(dataCell, " " + TargetDate, 0.9, 12.6, dataindex);
                            }
                            else
                            {
                                // The name is looked up with a second query through con while the
                                // reader is still open. It is followed by two spaces and the
                                // target date, for example "Name  03/05/2021", or just "Name  "
                                // when the date was the marker.
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(oleDR["ResponsiblePerson"].ToString()))) + "  " + TargetDate, 0.9, 12.6, dataindex);
                            }
                            string ActionDate = "";
                            // Same unset-date test as TargetDate, for the date shown after the
                            // action taken.
                            if (Convert.ToDateTime(oleDR["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                ActionDate = "";
                            else
                                ActionDate = Convert.ToDateTime(oleDR["ActionDate"].ToString()).ToShortDateString();
                            // ActionTaken and ActionDate share one cell, separated by two spaces.
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR["ActionTaken"].ToString()) + "  " + ActionDate, 1, 13.5, dataindex);
                            // A score of 0 is shown as an empty cell. Severity, Occurance,
                            // Detection and RPN all follow this rule, each in its own 0.2- or
                            // 0.4-wide column.
                            if (int.Parse(oleDR["Severity"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 14.5, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["Severity"].ToString(), 0.2, 14.5, dataindex);
                            }
                            if (int.Parse(oleDR["Occurance"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 14.7, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["Occurance"].ToString(), 0.2, 14.7, dataindex);
                            }
                            if (int.Parse(oleDR["Detection"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 14.9, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["Detection"].ToString(), 0.2, 14.9, dataindex);
                            }
                            // The RPN cell is rotated 90 degrees to fit its narrow column. The
                            // cast requires dataCell to be a Stimulsoft StiText; any other type
                            // throws InvalidCastException.
                            if (int.Parse(oleDR["RPN"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.4, 15.1, dataindex); ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["RPN"].ToString(), 0.4, 15.1, dataindex); ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            }
                            // CompletionStatus 0 shows "Complete" and 1 shows "Active". Any other
                            // value writes no status cell for this row.
                            if (int.Parse(oleDR["CompletionStatus"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "Complete", 0.5, 15.5, dataindex);
                           

                            }
                            else if (int.Parse(oleDR["CompletionStatus"].ToString()) == 1)
                            {
                                 setdatacell(dataCell, "Active", 0.5, 15.5, dataindex);
                            }


                       }
                        // A4 layout uses the same fields and rules with narrower columns, starting
                        // at 6.5 and ending at 9.9. For example, 6.5 + 0.8 = 7.3 and 9.5 + 0.4 =
                        // 9.9.
                        if (flagA4)
                       {

                           // The action description is passed through
                           // ReplaceUnderscore_SingleQuotes like the other free-text fields.
                           // Numeric scores are written as read.
                           setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                           string TargetDate = "";
                           // Same 1001/01/01 unset-date rule as the A3 block.
                           if (Convert.ToDateTime(oleDR["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                               TargetDate = "";
                           else
                               TargetDate = Convert.ToDateTime(oleDR["TargetDate"].ToString()).ToShortDateString();
                            if (int.Parse(oleDR["ResponsiblePerson"].ToString()) == 0)
                            {
                                setdatacell(dataCell, " " + TargetDate, 0.8, 7.3, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(oleDR["ResponsiblePerson"].ToString()))) + "  " + TargetDate, 0.8, 7.3, dataindex);
                            }
                            string ActionDate = "";
                            if (Convert.ToDateTime(oleDR["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                ActionDate = "";
                            else
                                ActionDate = Convert.ToDateTime(oleDR["ActionDate"].ToString()).ToShortDateString();
                            // In A4 the action-taken cell is 0.8 wide at 8.1, so the score columns
                            // begin at 8.9.
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR["ActionTaken"].ToString()) + "  " + ActionDate, 0.8, 8.1, dataindex);

                            if (int.Parse(oleDR["Severity"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["Severity"].ToString(), 0.2, 8.9, dataindex);
                            }
                            if (int.Parse(oleDR["Occurance"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["Occurance"].ToString(), 0.2, 9.1, dataindex);
                            }
                            if (int.Parse(oleDR["Detection"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["Detection"].ToString(), 0.2, 9.3, dataindex);
                            }
                            // The rotation and InvalidCastException rule for RPN apply in this
                            // layout too.
                            if (int.Parse(oleDR["RPN"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.4, 9.5, dataindex); ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["RPN"].ToString(), 0.4, 9.5, dataindex); ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            }
                            // Same status mapping as A3: 0 shows Complete, 1 shows Active, and
                            // other values show nothing.
                            if (int.Parse(oleDR["CompletionStatus"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                           

                            }
                            else if (int.Parse(oleDR["CompletionStatus"].ToString()) == 1)
                            {
                                setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
                            }
                        
                        
                        
                        }//flagA4
                        // Set only after both layout blocks have run, so the first row is handled
                        // once per layout.
                        flag1 = true;





            
                    
                    }
                    else
                    {
                        // Second and later actions get a full row. The cause-level columns are
                        // filled again from the form fields, which hold the values for the current
                        // cause.
                        if (flagA3)
                        {
                            // These thirteen cells cover 0 to 11.5 in A3, where the action columns
                            // begin. For example, function at 1.0 with width 1.3 ends at 2.3,
                            // where requirement starts.
                            setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);
                            setdatacell(dataCell, function, 1.3, 1.0, dataindex);
                            setdatacell(dataCell, requirement, 1.3, 2.3, dataindex);
                            setdatacell(dataCell, PFM, 1.4, 3.6, dataindex);
                            setdatacell(dataCell, PEF, 1.9, 5.0, dataindex);
                            setdatacell(dataCell, MaxES, 0.3, 6.9, dataindex);
                            setdatacell(dataCell, classification, 0.4, 7.2, dataindex);
                            setdatacell(dataCell, PCF, 1.3, 7.6, dataindex);
                            setdatacell(dataCell, CPCP, 0.9, 8.9, dataindex);
                            setdatacell(dataCell, Occ, 0.2, 9.8, dataindex);
                            setdatacell(dataCell, CPCD, 0.9, 10, dataindex);
                            setdatacell(dataCell, Det, 0.2, 10.9, dataindex);
                            setdatacell(dataCell, RPN, 0.4, 11.1, dataindex);
                            // From here the action cells match the first-row A3 block exactly:
                            // same positions, the unset-date marker, zero scores blanked, and the
                            // status mapping.
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR["ReccActionDescription"].ToString()), 1.1, 11.5, dataindex);
                            string TargetDate = "";
                            // An unset target date compares equal to the marker and stays blank.
                            if (Convert.ToDateTime(oleDR["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                TargetDate = "";
                            else
                                TargetDate = Convert.ToDateTime(oleDR["TargetDate"].ToString()).ToShortDateString();
                            // Without braces, each if and else here controls only the single
                            // setdatacell call after it.
                            if (int.Parse(oleDR["ResponsiblePerson"].ToString()) == 0)
                                setdatacell(dataCell, " " + TargetDate, 0.9, 12.6, dataindex);
                            else
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(oleDR["ResponsiblePerson"].ToString()))) + "  " + TargetDate, 0.9, 12.6, dataindex);
                            string ActionDate = "";
                            if (Convert.ToDateTime(oleDR["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                ActionDate = "";
                            else
                                ActionDate = Convert.ToDateTime(oleDR["ActionDate"].ToString()).ToShortDateString();
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR["ActionTaken"].ToString()) + "  " + ActionDate, 1, 13.5, dataindex);
                            if (int.Parse(oleDR["Severity"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 14.5, dataindex);
                            else
                                setdatacell(dataCell, oleDR["Severity"].ToString(), 0.2, 14.5, dataindex);
                            if (int.Parse(oleDR["Occurance"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 14.7, dataindex);
                            else
                                setdatacell(dataCell, oleDR["Occurance"].ToString(), 0.2, 14.7, dataindex);
                            if (int.Parse(oleDR["Detection"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 14.9, dataindex);
                            else
                                setdatacell(dataCell, oleDR["Detection"].ToString(), 0.2, 14.9, dataindex);
                            // The RPN cell is rotated in both outcomes, so the angle does not
                            // depend on whether the score was blank.
                            if (int.Parse(oleDR["RPN"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.4, 15.1, dataindex);
                                ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["RPN"].ToString(), 0.4, 15.1, dataindex);
                                ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            }
                            // If CompletionStatus is neither 0 nor 1, the status column of this
                            // full row is left unwritten.
                            if (int.Parse(oleDR["CompletionStatus"].ToString()) == 0)
                                setdatacell(dataCell, "Complete", 0.5, 15.5, dataindex);
                            else if (int.Parse(oleDR["CompletionStatus"].ToString()) == 1)
                                setdatacell(dataCell, "Active", 0.5, 15.5, dataindex);


                        }//flag A3
                        // A4 full row: cause columns from 0 up to 6.5, then the same action
                        // columns as the first-row A4 block.
                        if (flagA4)
                        {

                            // A4 offsets chain the same way. For example, 0 + 0.8 = 0.8 for
                            // function and 0.8 + 0.5 = 1.3 for requirement.
                            setdatacell(dataCell, itemorprocessname, 0.8, 0, dataindex);
                            setdatacell(dataCell, function, 0.5, 0.8, dataindex);
                            setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);
                            setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);
                            setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);
                            setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);
                            setdatacell(dataCell, classification, 0.4, 3.4, dataindex);
                            setdatacell(dataCell, PCF, 0.6, 3.8, dataindex);
                            setdatacell(dataCell, CPCP, 0.6, 4.4, dataindex);
                            setdatacell(dataCell, Occ, 0.2, 5, dataindex);
                            setdatacell(dataCell, CPCD, 0.6, 5.2, dataindex);
                            setdatacell(dataCell, Det, 0.2, 5.8, dataindex);
                            // The cause-level RPN field is 0.5 wide at 6, ending at 6.5 where the
                            // action description starts.
                            setdatacell(dataCell, RPN, 0.5, 6, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                            string TargetDate = "";
                            // Unset-date test against the Access marker, as in the other Access
                            // blocks.
                            if (Convert.ToDateTime(oleDR["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                TargetDate = "";
                            else
                                TargetDate = Convert.ToDateTime(oleDR["TargetDate"].ToString()).ToShortDateString();
                            // A nonzero ResponsiblePerson triggers a name lookup through con for
                            // this row.
                            if (int.Parse(oleDR["ResponsiblePerson"].ToString()) == 0)
                                setdatacell(dataCell, " " + TargetDate, 0.8, 7.3, dataindex);
                            else
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(oleDR["ResponsiblePerson"].ToString()))) + "  " + TargetDate, 0.8, 7.3, dataindex);
                            string ActionDate = "";
                            if (Convert.ToDateTime(oleDR["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1001/01/01").ToShortDateString())
                                ActionDate = "";
                            else
                                ActionDate = Convert.ToDateTime(oleDR["ActionDate"].ToString()).ToShortDateString();
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR["ActionTaken"].ToString()) + "  " + ActionDate, 0.8, 8.1, dataindex);

                            if (int.Parse(oleDR["Severity"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                            else
                                setdatacell(dataCell, oleDR["Severity"].ToString(), 0.2, 8.9, dataindex);
                            if (int.Parse(oleDR["Occurance"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                            else
                                setdatacell(dataCell, oleDR["Occurance"].ToString(), 0.2, 9.1, dataindex);
                            if (int.Parse(oleDR["Detection"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                            else
                                setdatacell(dataCell, oleDR["Detection"].ToString(), 0.2, 9.3, dataindex);
                            // The rotation of the action RPN cell is repeated for the A4 full row.
                            if (int.Parse(oleDR["RPN"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                                ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR["RPN"].ToString(), 0.4, 9.5, dataindex);
                                ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            }
                            // Same status mapping; values other than 0 and 1 are skipped.
                            if (int.Parse(oleDR["CompletionStatus"].ToString()) == 0)
                                setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                            else if (int.Parse(oleDR["CompletionStatus"].ToString()) == 1)
                                setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);

                        }//flagA4
                    }
                }
                // Closing here releases the OleDb reader before the flag test below.
                oleDR.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The SQL Server branch reads the same columns. Its unset-date marker is
                // 1753/01/01, the earliest value a SQL Server datetime can hold.
                SqlDataReader oleDR = sqlcon.readAction(CauseID);
                // DataTable.Load pulls every row into memory, so the loop below works on a
                // buffered copy instead of the live reader.
                DataTable dataTable = new DataTable();
                dataTable.Load(oleDR);


                // Each DataRow goes through the same first-row and later-row logic as the Access
                // loop, with sqlcon used for name lookups.
                foreach (DataRow oleDR1 in dataTable.Rows)
                {
                    flag = true;
                    // The first SQL action fills only the action columns, as in the Access branch.
                    if (flag1 == false)
                    {
                        // A3 action columns from 11.5 to 15.5, as in the Access branch. Here the
                        // RPN cell is written without the angle change.
                        if (flagA3)
                        {

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR1["ReccActionDescription"].ToString()), 1.1, 11.5, dataindex);
                            string TargetDate = "";
                            // A date equal to 1753/01/01 is shown blank. A null column still
                            // throws, because ToString yields an empty string.
                            if (Convert.ToDateTime(oleDR1["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                TargetDate = "";
                            else
                                TargetDate = Convert.ToDateTime(oleDR1["TargetDate"].ToString()).ToShortDateString();
                            // A ResponsiblePerson of 0 leaves only a space and the target date in
                            // the cell.
                            if (int.Parse(oleDR1["ResponsiblePerson"].ToString()) == 0)
                            {
                                setdatacell(dataCell, " " + TargetDate, 0.9, 12.6, dataindex);
                            }
                            else
                            {
                                // The display name comes from sqlcon and is followed by two spaces
                                // and the date.
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(int.Parse(oleDR1["ResponsiblePerson"].ToString()))) + "  " + TargetDate, 0.9, 12.6, dataindex);
                            }
                            string ActionDate = "";
                            // ActionDate uses the same 1753/01/01 marker.
                            if (Convert.ToDateTime(oleDR1["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                ActionDate = "";
                            else
                                ActionDate = Convert.ToDateTime(oleDR1["ActionDate"].ToString()).ToShortDateString();
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR1["ActionTaken"].ToString()) + "  " + ActionDate, 1, 13.5, dataindex);
                            // Zero scores become empty cells, as in the Access branch.
                            if (int.Parse(oleDR1["Severity"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 14.5, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["Severity"].ToString(), 0.2, 14.5, dataindex);
                            }
                            if (int.Parse(oleDR1["Occurance"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 14.7, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["Occurance"].ToString(), 0.2, 14.7, dataindex);
                            }
                            if (int.Parse(oleDR1["Detection"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 14.9, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["Detection"].ToString(), 0.2, 14.9, dataindex);
                            }
                            // The RPN value is written with no rotation in this branch.
                            if (int.Parse(oleDR1["RPN"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.4, 15.1, dataindex);

                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["RPN"].ToString(), 0.4, 15.1, dataindex);

                            }
                            // Status mapping: 0 shows Complete, 1 shows Active, and anything else
                            // writes nothing.
                            if (int.Parse(oleDR1["CompletionStatus"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "Complete", 0.5, 15.5, dataindex);


                            }
                            else if (int.Parse(oleDR1["CompletionStatus"].ToString()) == 1)
                            {
                                setdatacell(dataCell, "Active", 0.5, 15.5, dataindex);
                            }


                        }
                        // A4 action columns for the first SQL row, at 6.5 through 9.9.
                        if (flagA4)
                        {

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR1["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                            string TargetDate = "";
                            // Same 1753/01/01 test for the A4 target date.
                            if (Convert.ToDateTime(oleDR1["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                TargetDate = "";
                            else
                                TargetDate = Convert.ToDateTime(oleDR1["TargetDate"].ToString()).ToShortDateString();
                            // The zero check on ResponsiblePerson decides whether
                            // sqlcon.readDisplayName is called.
                            if (int.Parse(oleDR1["ResponsiblePerson"].ToString()) == 0)
                            {
                                setdatacell(dataCell, " " + TargetDate, 0.8, 7.3, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(int.Parse(oleDR1["ResponsiblePerson"].ToString()))) + "  " + TargetDate, 0.8, 7.3, dataindex);
                            }
                            string ActionDate = "";
                            // The action date follows the same marker rule.
                            if (Convert.ToDateTime(oleDR1["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                ActionDate = "";
                            else
                                ActionDate = Convert.ToDateTime(oleDR1["ActionDate"].ToString()).ToShortDateString();
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR1["ActionTaken"].ToString()) + "  " + ActionDate, 0.8, 8.1, dataindex);

                            if (int.Parse(oleDR1["Severity"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["Severity"].ToString(), 0.2, 8.9, dataindex);
                            }
                            if (int.Parse(oleDR1["Occurance"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["Occurance"].ToString(), 0.2, 9.1, dataindex);
                            }
                            if (int.Parse(oleDR1["Detection"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["Detection"].ToString(), 0.2, 9.3, dataindex);
                            }
                            // The A4 RPN cell at 9.5 is also written without rotation here.
                            if (int.Parse(oleDR1["RPN"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.4, 9.5, dataindex);

                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["RPN"].ToString(), 0.4, 9.5, dataindex);

                            }
                            // Same 0 and 1 status mapping in the A4 first row.
                            if (int.Parse(oleDR1["CompletionStatus"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);


                            }
                            else if (int.Parse(oleDR1["CompletionStatus"].ToString()) == 1)
                            {
                                setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
                            }



                        }//flagA4
                        // Later SQL rows now take the full-row branch.
                        flag1 = true;






                    }
                    else
                    {
                        // A full A3 row for each additional SQL action. It repeats the cause
                        // columns and then writes this action.
                        if (flagA3)
                        {
                            // Same thirteen cause-level cells and offsets as the Access A3 full
                            // row.
                            setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);
                            setdatacell(dataCell, function, 1.3, 1.0, dataindex);
                            setdatacell(dataCell, requirement, 1.3, 2.3, dataindex);
                            setdatacell(dataCell, PFM, 1.4, 3.6, dataindex);
                            setdatacell(dataCell, PEF, 1.9, 5.0, dataindex);
                            setdatacell(dataCell, MaxES, 0.3, 6.9, dataindex);
                            setdatacell(dataCell, classification, 0.4, 7.2, dataindex);
                            setdatacell(dataCell, PCF, 1.3, 7.6, dataindex);
                            setdatacell(dataCell, CPCP, 0.9, 8.9, dataindex);
                            setdatacell(dataCell, Occ, 0.2, 9.8, dataindex);
                            setdatacell(dataCell, CPCD, 0.9, 10, dataindex);
                            setdatacell(dataCell, Det, 0.2, 10.9, dataindex);
                            setdatacell(dataCell, RPN, 0.4, 11.1, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR1["ReccActionDescription"].ToString()), 1.1, 11.5, dataindex);
                            string TargetDate = "";
                            // The 1753/01/01 marker blanks the target date.
                            if (Convert.ToDateTime(oleDR1["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                TargetDate = "";
                            else
                                TargetDate = Convert.ToDateTime(oleDR1["TargetDate"].ToString()).ToShortDateString();
                            // Single-statement if and else: only one of the two setdatacell calls
                            // runs.
                            if (int.Parse(oleDR1["ResponsiblePerson"].ToString()) == 0)
                                setdatacell(dataCell, " " + TargetDate, 0.9, 12.6, dataindex);
                            else
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(int.Parse(oleDR1["ResponsiblePerson"].ToString()))) + "  " + TargetDate, 0.9, 12.6, dataindex);
                            string ActionDate = "";
                            if (Convert.ToDateTime(oleDR1["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                ActionDate = "";
                            else
                                ActionDate = Convert.ToDateTime(oleDR1["ActionDate"].ToString()).ToShortDateString();
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR1["ActionTaken"].ToString()) + "  " + ActionDate, 1, 13.5, dataindex);
                            if (int.Parse(oleDR1["Severity"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 14.5, dataindex);
                            else
                                setdatacell(dataCell, oleDR1["Severity"].ToString(), 0.2, 14.5, dataindex);
                            if (int.Parse(oleDR1["Occurance"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 14.7, dataindex);
                            else
                                setdatacell(dataCell, oleDR1["Occurance"].ToString(), 0.2, 14.7, dataindex);
                            if (int.Parse(oleDR1["Detection"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 14.9, dataindex);
                            else
                                setdatacell(dataCell, oleDR1["Detection"].ToString(), 0.2, 14.9, dataindex);
                            // A blank or a value is written to the RPN cell, with no angle change.
                            if (int.Parse(oleDR1["RPN"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.4, 15.1, dataindex);

                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["RPN"].ToString(), 0.4, 15.1, dataindex);

                            }
                            // Values other than 0 and 1 leave the status column unwritten.
                            if (int.Parse(oleDR1["CompletionStatus"].ToString()) == 0)
                                setdatacell(dataCell, "Complete", 0.5, 15.5, dataindex);
                            else if (int.Parse(oleDR1["CompletionStatus"].ToString()) == 1)
                                setdatacell(dataCell, "Active", 0.5, 15.5, dataindex);


                        }//flag A3
                        // A full A4 row for each additional SQL action.
                        if (flagA4)
                        {

                           
                            // Cause-level A4 cells at 0 through 6, with the same widths as the
                            // Access A4 full row.
                            setdatacell(dataCell, itemorprocessname, 0.8, 0, dataindex);
                            setdatacell(dataCell, function, 0.5, 0.8, dataindex);
                            setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);
                            setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);
                            setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);
                            setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);
                            setdatacell(dataCell, classification, 0.4, 3.4, dataindex);
                            setdatacell(dataCell, PCF, 0.6, 3.8, dataindex);
                            setdatacell(dataCell, CPCP, 0.6, 4.4, dataindex);
                            setdatacell(dataCell, Occ, 0.2, 5, dataindex);
                            setdatacell(dataCell, CPCD, 0.6, 5.2, dataindex);
                            setdatacell(dataCell, Det, 0.2, 5.8, dataindex);
                            setdatacell(dataCell, RPN, 0.5, 6, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR1["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                            string TargetDate = "";
                            // The target date is blank when it equals the SQL marker.
                            if (Convert.ToDateTime(oleDR1["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                TargetDate = "";
                            else
                                TargetDate = Convert.ToDateTime(oleDR1["TargetDate"].ToString()).ToShortDateString();
                            // The name lookup goes through sqlcon only for a nonzero
                            // ResponsiblePerson.
                            if (int.Parse(oleDR1["ResponsiblePerson"].ToString()) == 0)
                                setdatacell(dataCell, " " + TargetDate, 0.8, 7.3, dataindex);
                            else
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(int.Parse(oleDR1["ResponsiblePerson"].ToString()))) + "  " + TargetDate, 0.8, 7.3, dataindex);
                            string ActionDate = "";
                            if (Convert.ToDateTime(oleDR1["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString())
                                ActionDate = "";
                            else
                                ActionDate = Convert.ToDateTime(oleDR1["ActionDate"].ToString()).ToShortDateString();
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDR1["ActionTaken"].ToString()) + "  " + ActionDate, 0.8, 8.1, dataindex);

                            if (int.Parse(oleDR1["Severity"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                            else
                                setdatacell(dataCell, oleDR1["Severity"].ToString(), 0.2, 8.9, dataindex);
                            if (int.Parse(oleDR1["Occurance"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                            else
                                setdatacell(dataCell, oleDR1["Occurance"].ToString(), 0.2, 9.1, dataindex);
                            if (int.Parse(oleDR1["Detection"].ToString()) == 0)
                                setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                            else
                                setdatacell(dataCell, oleDR1["Detection"].ToString(), 0.2, 9.3, dataindex);
                            // The A4 RPN cell for later SQL rows, without rotation.
                            if (int.Parse(oleDR1["RPN"].ToString()) == 0)
                            {
                                setdatacell(dataCell, "", 0.4, 9.5, dataindex);

                            }
                            else
                            {
                                setdatacell(dataCell, oleDR1["RPN"].ToString(), 0.4, 9.5, dataindex);

                            }
                            // Final status mapping for the A4 full SQL row.
                            if (int.Parse(oleDR1["CompletionStatus"].ToString()) == 0)
                                setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                            else if (int.Parse(oleDR1["CompletionStatus"].ToString()) == 1)
                                setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);

                        }//flagA4
                    }
                }
              }
            // No action rows were read: this covers an empty result and also an unrecognised
            // Database setting. The action columns are then written as empty strings so the row
            // still has those cells.
            if (flag == false)
            {
                // The eight blank A3 cells use the same positions and widths as the filled action
                // cells, 11.5 through 15.5.
                if (flagA3)
                {

                    setdatacell(dataCell, "", 1.1, 11.5, dataindex);
                    setdatacell(dataCell, "", 0.9, 12.6, dataindex);
                    setdatacell(dataCell, "", 1, 13.5, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.5, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.7, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.9, dataindex);
                    setdatacell(dataCell, "", 0.4, 15.1, dataindex);
                    setdatacell(dataCell, "", 0.5, 15.5, dataindex);

                }//flagA3
                // The eight blank A4 cells match the A4 action positions, 6.5 through 9.9.
                if (flagA4)
                {

                    setdatacell(dataCell, "", 0.8, 6.5, dataindex);
                    setdatacell(dataCell, "", 0.8, 7.3, dataindex);
                    setdatacell(dataCell, "", 0.8, 8.1, dataindex);
                    setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                    setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                    setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                    setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                    setdatacell(dataCell, "", 0.5, 9.9, dataindex);

                }//flagA4



            }
        }


        /// <summary>
        /// Counts how many extra report rows a cause needs for its actions, by adding to Cntrow.
        /// The first action shares the cause's row, so N actions add N − 1. For example, 3 actions
        /// add 2, while 0 or 1 action adds nothing. This matches FindInnerCause, which writes a new
        /// full row for every action after the first.
        /// </summary>
        protected void FindCauseInner(int CauseID)
        {
            // flag1 separates the first row, which is not counted, from the rest.
            bool flag = false, flag1 = false;
            // Only "AccessDB" and "SqlDB" are handled. Any other value leaves Cntrow unchanged.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader oleDR = con.readAction(CauseID);


                // Only the row count matters, so no columns are read from the reader.
                while (oleDR.Read())
                {
                    flag = true;
                    // The first row is passed over so that it is not counted.
                    if (flag1 == false)
                    {
                        flag1 = true;

                    }
                    else
                    {
                        // Cntrow is a form field, so counts from several causes add up. It is
                        // never reset in this method.
                        Cntrow = Cntrow + 1;


                    }
                }
                oleDR.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The SQL branch buffers rows into a DataTable just like FindInnerCause, then
                // counts the DataTable's rows.
                SqlDataReader oleDR = sqlcon.readAction(CauseID);
                DataTable dataTable = new DataTable();
                dataTable.Load(oleDR);


                // The row contents are never used; each iteration only advances the count.
                foreach (DataRow oleDR1 in dataTable.Rows)
                {
                    flag = true;
                    if (flag1 == false)
                    {
                        flag1 = true;



                    }
                    else
                    {
                        // Same rule as the Access branch: one added per action after the first.
                        Cntrow = Cntrow + 1;


                    }
                }
                // Closes the SqlDataReader once the rows have been loaded and counted.
                oleDR.Close();
            }
        }

        /// <summary>
        /// Deletes the FMEA in the grid's current row after a Yes/No confirmation, then refreshes
        /// the filter and the sort. The FmeaNo shown and the dgv_FmeaID deleted both come from
        /// CurrentRow, while the guard checks SelectedRows.
        /// </summary>
        public void rbtn_deletefmea_Click(object sender, EventArgs e)
        {
            //Check selected row.
            if (dgvFMEA.SelectedRows.Count > 0)
            {
                // Starts as None, so only an explicit Yes from the dialog leads to a delete.
                DialogResult dr = DialogResult.None;
                // FmeaNo is shown in the prompt; the delete itself uses dgv_FmeaID.
                dr = MessageBox.Show("Are you sure you want to delete FMEA '" + dgvFMEA.CurrentRow.Cells["FmeaNo"].Value.ToString() + "'?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dr == DialogResult.Yes)
                {
                    // Only the branch matching the Database setting runs.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // deleteFMEA returns a command built for this FmeaID. The cell value must
                        // parse as an integer or int.Parse throws before anything runs.
                        OleDbCommand com = con.deleteFMEA(int.Parse(dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString()));

                        // ExecuteNonQuery performs the delete. CloseConnection follows, as each
                        // command here comes from the same con object.
                        com.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL Server delete follows the same command, execute and close
                        // sequence through sqlcon.
                        SqlCommand com = sqlcon.deleteFMEA(int.Parse(dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString()));
                        com.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }

                    // The grid has not been refreshed yet, so CurrentRow still holds the deleted
                    // FMEA's number for this message.
                    MessageBox.Show("FMEA '" + dgvFMEA.CurrentRow.Cells["FmeaNo"].Value.ToString() + "' Deleted.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Selecting a different item and then "All" changes the selection twice. Any
                    // selection-change handler on cmbPDAll therefore runs even when "All" was
                    // already selected.
                    cmbPDAll.SelectedItem = "Design FMEAs";
                    cmbPDAll.SelectedItem = "All";
                    // The grid is then sorted by KeyDate, newest first, after the filter reset.
                    DataGridViewColumn column = dgvFMEA.Columns["KeyDate"];
                    dgvFMEA.Sort(column, System.ComponentModel.ListSortDirection.Descending);



                }
            }
            else
            {
                // With no row selected, nothing is deleted and the user is told to select an FMEA.
                MessageBox.Show("Please select a FMEA to delete.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


    }
}

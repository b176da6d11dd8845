/*
 * Builds the rows of a report table for one failure mode, reading from either an Access (OleDb) or
 * SQL Server backend, chosen by comparing a settings string. FindInnerFailureMode writes the
 * severity, the joined effect text and the classification. It then writes one set of cause cells
 * per cause and calls FindInnerCause for each cause, which writes that cause's action cells. The
 * first cause, and the first action of each cause, fill the row that is already in progress. Each
 * later cause or action first adds a row to the StiTable, then repeats the earlier columns from
 * shared fields (itemorprocessname, function, requirement, PFM, PEF, MaxES, classification, PCF,
 * CPCP, Occ, CPCD, Det, RPN). Zero values become blank text, and a failure mode with no causes, or
 * a cause with no actions, gets empty strings in its trailing cells.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using Stimulsoft.Report;
using FlexCell;
namespace FMEAReports
{
	/// <summary>
	/// Summary description for FrmFMEAListing.
	/// </summary>
	public partial class FrmFMEAListing : System.Windows.Forms.Form
	{
        /// <summary>
        /// Writes the cells for failure mode FMID, starting in the current row. It walks every
        /// cause, recursing into FindInnerCause for each one, and adds rows to stitable for the
        /// second and later causes. It reads the shared fields itemorprocessname, function,
        /// requirement, PFM and classification. It sets PEF, MaxES, PCF, CPCP, Occ, CPCD, Det and
        /// RPN so that rows added later can repeat them.
        /// </summary>
        protected void FindInnerFailureMode(int FMID, Stimulsoft.Report.Components.Table.StiTable stitable)
        {
            // Collects every effect description, each followed by two newlines. For example,
            // effects "A" and "B" give "A\n\nB\n\n", so the text always ends with a blank line
            // when at least one effect exists.
            string st = "";
            // Becomes true as soon as one cause row is read. When it stays false, the block at the
            // end blanks all cause and action cells of the current row.
            bool failurecheck = false;

            // Stays 0 when the Database setting is neither "AccessDB" nor "SqlDB". In that case no
            // effects or causes are read and the row ends up fully blank from the effect column
            // onward.
            int severity = 0;

            // Only these two exact setting strings are recognized; the comparison is
            // case-sensitive.
            if (FMEAReports.Properties.Settings.Default.Database =="AccessDB")
                severity = con.getMaxSeverity(FMID);
            else if(FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                severity = sqlcon.getMaxSeverity(FMID);

            // Effects are read only when the highest severity is positive. A result of 0 or less
            // takes the else branch and leaves the effect and severity cells blank.
            if (severity > 0)
            {
                if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader reader = con.readEffect(FMID);
                    while (reader.Read())
                    {
                        // TrimStart and TrimEnd with an empty char array remove leading and
                        // trailing white space, so padding never reaches the joined text.
                        string temptext = ReplaceUnderscore_SingleQuotes(reader["EffectDescription"].ToString().TrimStart(new char[] { }));
                        temptext = temptext.TrimEnd(new char[] { });
                        st = st + (temptext + "\n\n");
                    }
                    reader.Close();
                }
                else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader reader = sqlcon.readEffect(FMID);
                    // Loading into a DataTable reads the SqlDataReader to its end before the rows
                    // are walked.
                    DataTable dt = new DataTable();
                    dt.Load(reader);
                    foreach (DataRow row in dt.Rows)
                    {
                        string temptext = ReplaceUnderscore_SingleQuotes(row["EffectDescription"].ToString().TrimStart(new char[] { }));
                        temptext = temptext.TrimEnd(new char[] { });
                        st = st + (temptext + "\n\n");
                    }
                    reader.Close();
                }
             
                // The effect cell gets the whole joined text, so several effects share one cell
                // rather than one row each.
                setdatacell(dataCell, st, 0.6, 2.6, dataindex);
                // PEF and MaxES are kept in fields so that extra cause rows and action rows can
                // repeat them. When severity is zero these fields are set to blank so that extra
                // rows match the first row.
                PEF = st;
                // The severity is shown as plain integer text, for example 8 becomes "8".
                setdatacell(dataCell, severity.ToString(), 0.2, 3.2, dataindex);
                MaxES = severity.ToString();
            }
            else
            {
                setdatacell(dataCell, "", 0.6, 2.6, dataindex);
                PEF = "";
                setdatacell(dataCell, "", 0.2, 3.2, dataindex);
                MaxES = "";
            }

            // Written whether or not the severity is positive, so the classification column is
            // never left unset for the row.
            setdatacell(dataCell, classification, 0.4, 3.4, dataindex);

            // False while the row started by the caller is still free. The first cause fills it,
            // and every cause after that adds its own row.
            bool ComboCheck = false;

            if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader causereader = con.readCause(FMID);
                while (causereader.Read())
                {
                    failurecheck = true;
                    // Read before the first-row or extra-row branch, so both paths pass the same
                    // id to FindInnerCause at the loop end.
                    int causeid = System.Convert.ToInt32(causereader["CauseID"]);
                    if (!ComboCheck)
                    {
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causereader["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
                        // PCF, CPCP, Occ, CPCD, Det and RPN keep this cause's values so that extra
                        // action rows added by FindInnerCause repeat them.
                        PCF = ReplaceUnderscore_SingleQuotes(causereader["CauseDescription"].ToString());
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causereader["PrevControl"].ToString()), 0.6, 4.4, dataindex);
                        CPCP = ReplaceUnderscore_SingleQuotes(causereader["PrevControl"].ToString());
                        // The column text is parsed as an integer: 0 shows as blank, any other
                        // number shows as written. Text that is not an integer, including the
                        // empty string, throws FormatException.
                        if (int.Parse(causereader["Occurance"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.0, dataindex);
                            Occ = "";
                        }
                        else
                        {
                            setdatacell(dataCell, causereader["Occurance"].ToString(), 0.2, 5.0, dataindex);
                            Occ = causereader["Occurance"].ToString();
                        }
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causereader["DetControl"].ToString()), 0.6, 5.2, dataindex);
                        CPCD = ReplaceUnderscore_SingleQuotes(causereader["DetControl"].ToString());
                        // The same zero-to-blank rule as occurrence, applied to detection, with
                        // Det kept in step with the cell.
                        if (int.Parse(causereader["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.8, dataindex);
                            Det = "";
                        }
                        else
                        {
                            setdatacell(dataCell, causereader["Detection"].ToString(), 0.2, 5.8, dataindex);
                            Det = causereader["Detection"].ToString();
                        }
                        // An RPN of 0 gives a blank cell and a blank RPN field, so action rows
                        // added for this cause also show blank.
                        if (int.Parse(causereader["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.5, 6.0, dataindex);
                            RPN = "";
                          
                        }
                        else
                        {
                            setdatacell(dataCell, causereader["RPN"].ToString(), 0.5, 6.0, dataindex);
                            RPN = causereader["RPN"].ToString();
                        }
                        // Set only after the first cause has filled the caller's row, so it flips
                        // exactly once per call.
                        ComboCheck = true;
                    }
                    else
                    {
                        // Grows the table by one row before this cause's cells are written.
                        stitable.RowCount = stitable.RowCount + 1;
                        // Repeats the failure-mode columns from the fields, using the same
                        // argument pairs as the first-row calls, so each added cause row reads
                        // complete on its own.
                        setdatacell(dataCell, itemorprocessname, 0.8, 0.0, dataindex);
                        setdatacell(dataCell, function, 0.5, 0.8, dataindex);
                        setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);
                        setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);
                        // PEF and MaxES come from the fields set above, so they are blank here
                        // whenever the severity was zero.
                        setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);
                        setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);
                        setdatacell(dataCell, classification, 0.4, 3.4, dataindex);
                        // The cause columns are written from this reader row, and the fields are
                        // refreshed so that this cause's actions repeat its own values, not the
                        // first cause's.
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causereader["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
                        PCF = ReplaceUnderscore_SingleQuotes(causereader["CauseDescription"].ToString());
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causereader["PrevControl"].ToString()), 0.6, 4.4, dataindex);
                        CPCP = ReplaceUnderscore_SingleQuotes(causereader["PrevControl"].ToString());
                        if (int.Parse(causereader["Occurance"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.0, dataindex);
                            Occ = "";
                        }
                        else
                        {
                            setdatacell(dataCell, causereader["Occurance"].ToString(), 0.2, 5.0, dataindex);
                            Occ = causereader["Occurance"].ToString();
                        }
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causereader["DetControl"].ToString()), 0.6, 5.2, dataindex);
                        CPCD = ReplaceUnderscore_SingleQuotes(causereader["DetControl"].ToString());
                        if (int.Parse(causereader["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.8, dataindex);
                            Det = "";
                        }
                        else
                        {
                            setdatacell(dataCell, causereader["Detection"].ToString(), 0.2, 5.8, dataindex);
                            Det = causereader["Detection"].ToString();
                        }
                        if (int.Parse(causereader["RPN"].ToString()) == 0)
                        {
                            // On added cause rows, dataCell is cast to StiText after writing and
                            // its TextOptions.Angle is set to 90, rotating the RPN text. The cast
                            // throws InvalidCastException if dataCell is not an StiText.
                            setdatacell(dataCell, "", 0.5, 6.0, dataindex);
                            ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            RPN = "";
                          
                        }
                        else
                        {
                            setdatacell(dataCell, causereader["RPN"].ToString(), 0.5, 6.0, dataindex);
                            ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            RPN = causereader["RPN"].ToString();
                        }
                    }
                    // Writes this cause's actions, which may add more rows. It runs while PCF
                    // through RPN still hold this cause's values.
                    FindInnerCause(causeid, stitable);
                }
                // Closed only after every cause, and the nested action reads for each cause, have
                // run.
                causereader.Close();
            }
            else if(FMEAReports.Properties.Settings.Default.Database == "SqlDB")
            {
                // Same flow as the Access branch, but every cause row is loaded first. The nested
                // FindInnerCause queries therefore run after this reader has been read to its end.
                SqlDataReader causereader = sqlcon.readCause(FMID);
                DataTable dt = new DataTable();
                dt.Load(causereader);
                foreach (DataRow row in dt.Rows)
                {
                    failurecheck = true;
                    // Converts CauseID from the DataRow, so the id passed to FindInnerCause
                    // matches the row being written.
                    int causeid = System.Convert.ToInt32(row["CauseID"]);
                    if (!ComboCheck)
                    {
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
                        PCF = ReplaceUnderscore_SingleQuotes(row["CauseDescription"].ToString());
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["PrevControl"].ToString()), 0.6, 4.4, dataindex);
                        CPCP = ReplaceUnderscore_SingleQuotes(row["PrevControl"].ToString());
                        if (int.Parse(row["Occurance"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.0, dataindex);
                            Occ = "";
                        }
                        else
                        {
                            setdatacell(dataCell, row["Occurance"].ToString(), 0.2, 5.0, dataindex);
                            Occ = row["Occurance"].ToString();
                        }
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["DetControl"].ToString()), 0.6, 5.2, dataindex);
                        CPCD = ReplaceUnderscore_SingleQuotes(row["DetControl"].ToString());
                        if (int.Parse(row["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.8, dataindex);
                            Det = "";
                        }
                        else
                        {
                            setdatacell(dataCell, row["Detection"].ToString(), 0.2, 5.8, dataindex);
                            Det = row["Detection"].ToString();
                        }

                        // An RPN of 0 is blank in both the cell and the RPN field, as in the
                        // Access branch.
                        if (int.Parse(row["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.5, 6.0, dataindex);
                            RPN = "";
                        }
                        else
                        {
                            setdatacell(dataCell, row["RPN"].ToString(), 0.5, 6.0, dataindex);
                            RPN = row["RPN"].ToString();
                        }
                        // After the first cause, every further cause in the table takes the else
                        // branch and adds a row.
                        ComboCheck = true;
                    }
                    else
                    {
                        // Adds a row, then repeats the failure-mode columns from the shared fields
                        // before writing this cause.
                        stitable.RowCount = stitable.RowCount + 1;
                        setdatacell(dataCell, itemorprocessname, 0.8, 0.0, dataindex);
                        setdatacell(dataCell, function, 0.5, 0.8, dataindex);
                        setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);
                        setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);
                        setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);
                        setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);
                        setdatacell(dataCell, classification, 0.4, 3.4, dataindex);
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
                        PCF = ReplaceUnderscore_SingleQuotes(row["CauseDescription"].ToString());
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["PrevControl"].ToString()), 0.6, 4.4, dataindex);
                        CPCP = ReplaceUnderscore_SingleQuotes(row["PrevControl"].ToString());
                        if (int.Parse(row["Occurance"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.0, dataindex);
                            Occ = "";
                        }
                        else
                        {
                            setdatacell(dataCell, row["Occurance"].ToString(), 0.2, 5.0, dataindex);
                            Occ = row["Occurance"].ToString();
                        }
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["DetControl"].ToString()), 0.6, 5.2, dataindex);
                        CPCD = ReplaceUnderscore_SingleQuotes(row["DetControl"].ToString());
                        if (int.Parse(row["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.8, dataindex);
                            Det = "";
                        }
                        else
                        {
                            setdatacell(dataCell, row["Detection"].ToString(), 0.2, 5.8, dataindex);
                            Det = row["Detection"].ToString();
                        }

                        if (int.Parse(row["RPN"].ToString()) == 0)
                        {
                            // As in the Access branch, the RPN text of an added cause row is
                            // rotated 90 degrees through the StiText cast.
                            setdatacell(dataCell, "", 0.5, 6.0, dataindex);
                            ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            RPN = "";
                        }
                        else
                        {
                            setdatacell(dataCell, row["RPN"].ToString(), 0.5, 6.0, dataindex);
                            ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                            RPN = row["RPN"].ToString();
                        }
                    }
                    // Recurses per cause, so the rows follow the order cause, then its actions,
                    // then the next cause.
                    FindInnerCause(causeid, stitable);
                }
            }
            // With no causes, the current row still gets an empty string in every cause and action
            // cell, using its own argument pairs.
            if (!failurecheck)
            {
                setdatacell(dataCell, "", 0.6, 3.8, dataindex); //pcausefail
                setdatacell(dataCell, "", 0.6, 4.4, dataindex); //pcausectrl
                setdatacell(dataCell, "", 0.2, 5.0, dataindex); //pcauseoc
                setdatacell(dataCell, "", 0.6, 5.2, dataindex); //dcausectrl
                setdatacell(dataCell, "", 0.5, 5.8, dataindex); //pcausedec
                setdatacell(dataCell, "", 0.2, 6.3, dataindex); //wt
                setdatacell(dataCell, "", 0.8, 6.5, dataindex); //action
                setdatacell(dataCell, "", 0.8, 7.3, dataindex); //actionresp
                setdatacell(dataCell, "", 0.8, 8.1, dataindex); //actiontk
                setdatacell(dataCell, "", 0.2, 8.9, dataindex); //newsev
                setdatacell(dataCell, "", 0.2, 9.1, dataindex); //newoc
                setdatacell(dataCell, "", 0.2, 9.3, dataindex); //newdec
                setdatacell(dataCell, "", 0.4, 9.5, dataindex); //newRPN
                setdatacell(dataCell, "", 0.5, 9.9, dataindex); //comp
            }
        }

        /// <summary>
        /// Writes the action cells for cause CauseID. The first action fills the current row. Each
        /// further action adds a row and repeats the failure-mode and cause columns from the shared
        /// fields. With no actions, the action cells of the current row are blanked.
        /// </summary>
        protected void FindInnerCause(int CauseID, Stimulsoft.Report.Components.Table.StiTable stitable)
        {
            // Becomes true once any action row is read. When it stays false, the block at the end
            // blanks the action cells.
            bool actioncheck = false;
            // False until the first action has used the current row. Later actions each add a row.
            bool ComboCheck = false;

            if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
            {
                // The Access branch reads actions row by row through an OleDbDataReader and closes
                // it after the loop.
                OleDbDataReader actionreader = con.readAction(CauseID);
                while (actionreader.Read())
                {
                    actioncheck = true;
                    if (!ComboCheck)
                    {
                        // The action text comes straight from the reader row. Action values are
                        // not stored in fields, because no deeper level repeats them.
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(actionreader["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                        // Becomes the target date as short date text, or blank when the date
                        // matches the fixed literal on the right. Both sides pass through
                        // ToShortDateString, so only the date part is compared. Text that does not
                        // parse as a date throws FormatException.
                        string td = "";
                        if (System.Convert.ToDateTime(actionreader["TargetDate"].ToString()).ToShortDateString() == System.Convert.ToDateTime("1001/01/01").ToShortDateString()) td = "";
                        else td = System.Convert.ToDateTime(actionreader["TargetDate"].ToString()).ToShortDateString();
                        // A ResponsiblePerson of 0 gives a space and the date text. Otherwise the
                        // display name is looked up with con.readDisplayName and joined to the
                        // date with two spaces, for example name N and date T give "N  T".
                        if (int.Parse(actionreader["ResponsiblePerson"].ToString()) == 0)
                        {
                            setdatacell(dataCell, " " + td, 0.8, 7.3, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(actionreader["ResponsiblePerson"].ToString()))) + "  " + td, 0.8, 7.3, dataindex);
                        }
                        // Holds the action date text, built by the same literal check as the
                        // target date.
                        string ad = "";
                        if (System.Convert.ToDateTime(actionreader["ActionDate"].ToString()).ToShortDateString() == System.Convert.ToDateTime("1001/01/01").ToShortDateString()) ad = "";
                        else ad = System.Convert.ToDateTime(actionreader["ActionDate"].ToString()).ToShortDateString();
                        // The action taken and its date are joined with two spaces. A blank date
                        // leaves the text ending in those two spaces.
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(actionreader["ActionTaken"].ToString()) + "  " + ad, 0.8, 8.1, dataindex);
                        // New severity, occurrence and detection each show blank for 0 and the
                        // number otherwise. Unlike the cause values, they are not kept in fields.
                        if (int.Parse(actionreader["Severity"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, actionreader["Severity"].ToString(), 0.2, 8.9, dataindex);
                        }
                        if (int.Parse(actionreader["Occurance"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, actionreader["Occurance"].ToString(), 0.2, 9.1, dataindex);
                        }

                        if (int.Parse(actionreader["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, actionreader["Detection"].ToString(), 0.2, 9.3, dataindex);
                        }

                        // In the Access branch, the new RPN text is rotated 90 degrees through the
                        // StiText cast on every action row, whether or not the value is zero.
                        if (int.Parse(actionreader["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                            ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                        }
                        else
                        {
                            setdatacell(dataCell, actionreader["RPN"].ToString(), 0.4, 9.5, dataindex);
                            ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                        }
                        // CompletionStatus 0 writes "Complete" and 1 writes "Active". Any other
                        // value writes nothing, so that cell is not set for this action.
                        if (int.Parse(actionreader["CompletionStatus"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                        }
                        else if (int.Parse(actionreader["CompletionStatus"].ToString()) == 1)
                        {
                            setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
                        }
                        // Set after the first action, so every later action of this cause adds its
                        // own row.
                        ComboCheck = true;
                    }
                    else
                    {
                        // Adds a row, then copies the failure-mode fields and the cause fields
                        // PCF, CPCP, Occ, CPCD, Det and RPN, as set for the current cause by
                        // FindInnerFailureMode.
                        stitable.RowCount = stitable.RowCount + 1;
                        setdatacell(dataCell, itemorprocessname, 0.8, 0.0, dataindex);
                        setdatacell(dataCell, function, 0.5, 0.8, dataindex);
                        setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);
                        setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);
                        setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);
                        setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);
                        setdatacell(dataCell, classification, 0.4, 3.4, dataindex);
                        setdatacell(dataCell, PCF, 0.6, 3.8, dataindex);
                        setdatacell(dataCell, CPCP, 0.6, 4.4, dataindex);
                        // Occ, Det and RPN are already blank text when their values were zero, so
                        // the copied row matches the first one.
                        setdatacell(dataCell, Occ, 0.2, 5.0, dataindex);
                        setdatacell(dataCell, CPCD, 0.6, 5.2, dataindex);
                        setdatacell(dataCell, Det, 0.2, 5.8, dataindex);
                        setdatacell(dataCell, RPN, 0.5, 6.0, dataindex);
                        // From here on, the added row is filled with this action's own columns,
                        // using the same rules as the first action.
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(actionreader["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                        string td = "";
                        // Same date check and fixed literal as the first-action path of the Access
                        // branch.
                        if (System.Convert.ToDateTime(actionreader["TargetDate"].ToString()).ToShortDateString() == System.Convert.ToDateTime("1001/01/01").ToShortDateString()) td = "";
                        else td = System.Convert.ToDateTime(actionreader["TargetDate"].ToString()).ToShortDateString();
                        // Uses the same name lookup and two-space join as the first action.
                        if (int.Parse(actionreader["ResponsiblePerson"].ToString()) == 0)
                            setdatacell(dataCell, " " + td, 0.8, 7.3, dataindex);
                        else
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(actionreader["ResponsiblePerson"].ToString()))) + "  " + td, 0.8, 7.3, dataindex);
                        string ad = "";
                        if (System.Convert.ToDateTime(actionreader["ActionDate"].ToString()).ToShortDateString() == System.Convert.ToDateTime("1001/01/01").ToShortDateString()) ad = "";
                        else ad = System.Convert.ToDateTime(actionreader["ActionDate"].ToString()).ToShortDateString();
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(actionreader["ActionTaken"].ToString()) + "  " + ad, 0.8, 8.1, dataindex);
                        if (int.Parse(actionreader["Severity"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                        else
                            setdatacell(dataCell, actionreader["Severity"].ToString(), 0.2, 8.9, dataindex);
                        if (int.Parse(actionreader["Occurance"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                        else
                            setdatacell(dataCell, actionreader["Occurance"].ToString(), 0.2, 9.1, dataindex);
                        if (int.Parse(actionreader["Detection"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                        else
                            setdatacell(dataCell, actionreader["Detection"].ToString(), 0.2, 9.3, dataindex);
                        // The Access branch rotates the RPN text on added action rows as well.
                        if (int.Parse(actionreader["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                            ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                        }
                        else
                        {
                            setdatacell(dataCell, actionreader["RPN"].ToString(), 0.4, 9.5, dataindex);
                            ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                        }
                        // The same status mapping as the first action: only 0 and 1 write text.
                        if (int.Parse(actionreader["CompletionStatus"].ToString()) == 0)
                            setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                        else if(int.Parse(actionreader["CompletionStatus"].ToString()) == 1)
                            setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
                    }
                }
                // Closed after all actions of this cause have been written.
                actionreader.Close();
            }
            else if(FMEAReports.Properties.Settings.Default.Database == "SqlDB")
            {
                // The SQL branch loads all action rows into a DataTable and then walks them, with
                // the same first-row and added-row split.
                SqlDataReader actionreader = sqlcon.readAction(CauseID);
                DataTable dt = new DataTable();
                dt.Load(actionreader);
                foreach(DataRow row in dt.Rows)
                {
                    actioncheck = true;
                    if (!ComboCheck)
                    {
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                        string td = "";
                        // Same check as the Access branch, but against a different fixed literal.
                        // A date equal to that literal shows blank, while any other parseable date
                        // shows as short date text.
                        if (Convert.ToDateTime(row["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString()) td = "";
                        else td = Convert.ToDateTime(row["TargetDate"].ToString()).ToShortDateString();
                        // A person id of 0 gives only the date text. Otherwise the name comes from
                        // sqlcon.readDisplayName and is joined to the date with two spaces.
                        if (int.Parse(row["ResponsiblePerson"].ToString()) == 0)
                        {
                            setdatacell(dataCell, " " + td, 0.8, 7.3, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(int.Parse(row["ResponsiblePerson"].ToString()))) + "  " + td, 0.8, 7.3, dataindex);
                        }
                        string ad = "";
                        if (Convert.ToDateTime(row["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString()) ad = "";
                        else ad = Convert.ToDateTime(row["ActionDate"].ToString()).ToShortDateString();
                        // The action taken is joined to the action date with two spaces, as in the
                        // Access branch.
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["ActionTaken"].ToString()) + "  " + ad, 0.8, 8.1, dataindex);
                        if (int.Parse(row["Severity"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                        else
                            setdatacell(dataCell, row["Severity"].ToString(), 0.2, 8.9, dataindex);
                        if (int.Parse(row["Occurance"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                        else
                            setdatacell(dataCell, row["Occurance"].ToString(), 0.2, 9.1, dataindex);
                        if (int.Parse(row["Detection"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                        else
                            setdatacell(dataCell, row["Detection"].ToString(), 0.2, 9.3, dataindex);
                        // In this branch, the RPN cell is written without changing the text angle.
                        if (int.Parse(row["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, row["RPN"].ToString(), 0.4, 9.5, dataindex);
                        }
                        // Only CompletionStatus 0 or 1 writes text. Other values leave that cell
                        // unset for this row.
                        if (int.Parse(row["CompletionStatus"].ToString()) == 0)
                            setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                        else if (int.Parse(row["CompletionStatus"].ToString()) == 1)
                            setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
                        // The first action has now filled the current row.
                        ComboCheck = true;
                    }
                    else
                    {
                        // Adds a row and copies the failure-mode and cause columns from the shared
                        // fields before writing this action.
                        stitable.RowCount = stitable.RowCount + 1;
                        setdatacell(dataCell, itemorprocessname, 0.8, 0.0, dataindex);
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
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);
                        string td = "";
                        // Repeats the date rule from the first action of the SQL branch for the
                        // added row.
                        if (Convert.ToDateTime(row["TargetDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString()) td = "";
                        else td = Convert.ToDateTime(row["TargetDate"].ToString()).ToShortDateString();
                        // Repeats the same person lookup and two-space join as the first action.
                        if (int.Parse(row["ResponsiblePerson"].ToString()) == 0)
                            setdatacell(dataCell, " " + td, 0.8, 7.3, dataindex);
                        else
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(int.Parse(row["ResponsiblePerson"].ToString()))) + "  " + td, 0.8, 7.3, dataindex);
                        string ad = "";
                        if (Convert.ToDateTime(row["ActionDate"].ToString()).ToShortDateString() == Convert.ToDateTime("1753/01/01").ToShortDateString()) ad = "";
                        else ad = Convert.ToDateTime(row["ActionDate"].ToString()).ToShortDateString();
                        // Repeats the action-taken and date text for the added row.
                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(row["ActionTaken"].ToString()) + "  " + ad, 0.8, 8.1, dataindex);
                        if (int.Parse(row["Severity"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 8.9, dataindex);
                        else
                            setdatacell(dataCell, row["Severity"].ToString(), 0.2, 8.9, dataindex);
                        if (int.Parse(row["Occurance"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.1, dataindex);
                        else
                            setdatacell(dataCell, row["Occurance"].ToString(), 0.2, 9.1, dataindex);
                        if (int.Parse(row["Detection"].ToString()) == 0)
                            setdatacell(dataCell, "", 0.2, 9.3, dataindex);
                        else
                            setdatacell(dataCell, row["Detection"].ToString(), 0.2, 9.3, dataindex);
                        // As in the first action of this branch, the RPN is written without
                        // changing the angle.
                        if (int.Parse(row["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.4, 9.5, dataindex);
                        }
                        else
                        {
                            setdatacell(dataCell, row["RPN"].ToString(), 0.4, 9.5, dataindex);
                        }
                        // Maps the completion status as before: 0 is "Complete", 1 is "Active",
                        // and anything else writes nothing.
                        if (int.Parse(row["CompletionStatus"].ToString()) == 0)
                            setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
                        else if (int.Parse(row["CompletionStatus"].ToString()) == 1)
                            setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
                    }
                }
            }
            // With no action rows, the eight action cells of the current row are written as empty
            // strings, so the row still has every column.
            if (!actioncheck)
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
    }
}

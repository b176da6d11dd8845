/*
 * Fills report cells for one failure mode and its causes, and counts the extra rows those causes
 * need. The data comes from an Access database through OleDb or from SQL Server, chosen by the
 * string in Properties.Settings.Default.Database. FindInnerFailureMode writes the effect,
 * maximum-severity and classification cells, then one set of cause cells per cause. It calls
 * FindInnerCause after each cause, so that call runs with that cause's values already in the PCF,
 * CPCP, Occ, Det and RPN fields. FindFailureModeInner walks the same causes without writing cells
 * itself, adding to Cntrow and calling FindCauseInner for each. Two layouts, selected by flagA3
 * and flagA4, get the same data at different positions.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;

namespace FMEAWindows
{
    public partial class frmHomePage : Form
    {
        #region FindInnerFailureMode

        /// <summary>
        /// Writes the failure-mode part of the current row for FMID and then one set of cause cells
        /// per cause. It reads instance state (dataCell, dataindex, flagA3, flagA4, classification,
        /// itemorprocessname, function, requirement, PFM). It leaves PEF, MaxES, PCF, CPCP, Occ,
        /// Det and RPN holding the values last written. If the Database setting is neither
        /// "AccessDB" nor "SqlDB", MaxES stays 0 and no causes are read, so only blanks and the
        /// classification cell are written.
        /// </summary>
        protected void FindInnerFailureMode(int FMID)
        {
            // Local accumulator for the effect text; it shadows the PEF field, which is why the
            // finished text is copied back through this.PEF.
            string PEF = "";
            bool flagCause = false;
            // Local integer severity; the field of the same name receives its string form so later
            // cause rows can repeat it.
            int MaxES = 0;
            
           
                // Both back ends expose getMaxSeverity, readEffect and readCause, so each step
                // branches only on the setting string, compared case-sensitively.
                if (Properties.Settings.Default.Database == "AccessDB") MaxES = con.getMaxSeverity(FMID);
                else if (Properties.Settings.Default.Database == "SqlDB") MaxES = sqlcon.getMaxSeverity(FMID);
                // A maximum severity of 0 or less counts as no severity: the effects are not read
                // at all and the blank branch below runs instead.
                if (MaxES > 0)
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader effectsBodyDataReader = con.readEffect(FMID);
                        // The Access reader is consumed row by row and closed once every effect
                        // has been appended. Each effect is trimmed and followed by a blank line,
                        // so " Noise " and "Leak" give "Noise\n\nLeak\n\n"; whenever at least one
                        // effect exists the text ends with "\n\n".
                        while (effectsBodyDataReader.Read())
                        {
                            // TrimStart and TrimEnd with an empty char array trim white space, the
                            // same as calling them with no arguments. The leading trim happens
                            // before ReplaceUnderscore_SingleQuotes and the trailing trim after
                            // it.
                            string tempeffect = ReplaceUnderscore_SingleQuotes(effectsBodyDataReader["EffectDescription"].ToString().TrimStart(new char[] { }));
                            tempeffect = tempeffect.TrimEnd(new char[] { });
                            PEF = PEF + tempeffect + "\n\n";
                        }
                        effectsBodyDataReader.Close();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader effectsBodyDataReader = sqlcon.readEffect(FMID);
                        // The SQL Server rows are loaded into a DataTable and iterated from there,
                        // so the reader is fully consumed before the loop body runs. The text is
                        // built by the same rules as in the Access branch.
                        DataTable dtable = new DataTable();
                        dtable.Load(effectsBodyDataReader);
                        foreach (DataRow dr in dtable.Rows)
                        {
                            string tempeffect = ReplaceUnderscore_SingleQuotes(dr["EffectDescription"].ToString().TrimStart(new char[] { }));
                            tempeffect = tempeffect.TrimEnd(new char[] { });
                            PEF = PEF + tempeffect + "\n\n";
                        }
                        effectsBodyDataReader.Close();
                    }
                    // The A3 and A4 blocks are separate ifs, not else-if, so with both flags set
                    // both layouts are written for the same data.
                    if (flagA3)
                    {
                        // Positions chain across adjoining columns: in A3 the third argument plus
                        // the fourth gives the next cell's fourth argument (5 + 1.9 = 6.9, 6.9 +
                        // 0.3 = 7.2, 7.2 + 0.4 = 7.6).
                        setdatacell(dataCell, PEF, 1.9, 5, dataindex);
                        // Stored in the field so the rows written for second and later causes can
                        // repeat the same effect text.
                        this.PEF = PEF;

                        // Severity is written as decimal text, for example 8 becomes "8", and the
                        // same text is kept in this.MaxES.
                        setdatacell(dataCell,  MaxES.ToString(), 0.3, 6.9, dataindex);
                        this.MaxES = MaxES.ToString();
                    }
                    if (flagA4)
                    {
                        // A4 places the same two columns at narrower positions: 2.6 + 0.6 = 3.2
                        // where the severity cell starts, and 3.2 + 0.2 = 3.4 where classification
                        // starts.
                        setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);
                        this.PEF = PEF;

                        setdatacell(dataCell,  MaxES.ToString(), 0.2, 3.2, dataindex);
                        this.MaxES = MaxES.ToString();
                    }
                }
                else
                {
                    // With no severity above zero, the effect and severity cells are still written
                    // as blanks so the row keeps its full set of columns. The copies are cleared
                    // too, so later cause rows do not repeat an earlier failure mode's values.
                    if (flagA3)
                    {
                        setdatacell(dataCell, "", 1.9, 5, dataindex);
                        setdatacell(dataCell, "", 0.3, 6.9, dataindex);
                    }
                    if (flagA4)
                    {
                        setdatacell(dataCell, "", 0.6, 2.6, dataindex);
                        setdatacell(dataCell, "", 0.2, 3.2, dataindex);
                    }
                    this.PEF = "";
                    this.MaxES = "";
                }

                // Classification is written whatever the severity, from the classification field
                // set outside this method; A3 puts it at 7.2 and A4 at 3.4.
                if (flagA3)
                {
                    setdatacell(dataCell, classification, 0.4, 7.2, dataindex);
                }
                if (flagA4)
                {
                    setdatacell(dataCell, classification, 0.4, 3.4, dataindex);
                }

                // False until the first cause has been written. It decides whether a cause fills
                // only the current row's cause columns or also rewrites the failure-mode columns.
                // After the loops it tells whether any cause existed.
                Boolean flag = false;


                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Access causes are streamed from an open reader, and FindInnerCause runs for
                    // each row while that reader is still open; the reader is closed only after
                    // the last row.
                    OleDbDataReader causeBodyDataReader = con.readCause(FMID);
                    while (causeBodyDataReader.Read())
                    {
                        // CauseID goes through Convert.ToInt32, which accepts a numeric column or
                        // numeric text and throws on DBNull.
                        flagCause = true; int CauseID = Convert.ToInt32(causeBodyDataReader["CauseID"]);
                        // The first cause shares the row that already holds the failure-mode
                        // cells, so only its cause columns are written here.
                        if (flag == false)
                        {
                            if (flagA3)
                            {
                                // Descriptions and controls pass through
                                // ReplaceUnderscore_SingleQuotes both for the cell and for the
                                // field, so the printed text and the stored copy match.
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["CauseDescription"].ToString()), 1.3, 7.6, dataindex);
                                PCF = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["CauseDescription"].ToString());


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["PrevControl"].ToString()), 0.9, 8.9, dataindex);
                                CPCP = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["PrevControl"].ToString());

                                // Ratings must parse as integers because the column text goes to
                                // int.Parse, so a null value (empty text) or non-numeric text
                                // throws FormatException. A rating of 0 prints as a blank cell and
                                // clears Occ; any other value, for example 4, is printed and
                                // stored as "4".
                                if (int.Parse(causeBodyDataReader["Occurance"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 9.8, dataindex);
                                    Occ = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["Occurance"].ToString(), 0.2, 9.8, dataindex);
                                    Occ = causeBodyDataReader["Occurance"].ToString();
                                }
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["DetControl"].ToString()), 0.9, 10, dataindex);
                                CPCD = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["DetControl"].ToString());


                                // Detection follows the same rule as occurrence: 0 becomes a blank
                                // cell and an empty Det.
                                if (int.Parse(causeBodyDataReader["Detection"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 10.9, dataindex);
                                    Det = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["Detection"].ToString(), 0.2, 10.9, dataindex);
                                    Det = causeBodyDataReader["Detection"].ToString();
                                }

                                // An RPN of 0 also prints blank. A nonzero RPN is copied as read
                                // and is not recomputed here from severity, occurrence and
                                // detection.
                                if (int.Parse(causeBodyDataReader["RPN"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.4, 11.1, dataindex);
                                    RPN = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["RPN"].ToString(), 0.4, 11.1, dataindex);
                                    RPN = causeBodyDataReader["RPN"].ToString();
                                }

                            }
                            // A4 writes the same six cause values at its own offsets, chaining
                            // from 3.8: 3.8 + 0.6 = 4.4, 4.4 + 0.6 = 5, 5 + 0.2 = 5.2, 5.2 + 0.6 =
                            // 5.8, 5.8 + 0.2 = 6.
                            if (flagA4)
                            {


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
                                PCF = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["CauseDescription"].ToString());


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["PrevControl"].ToString()), 0.6, 4.4, dataindex);
                                CPCP = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["PrevControl"].ToString());


                                if (int.Parse(causeBodyDataReader["Occurance"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 5, dataindex);
                                    Occ = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["Occurance"].ToString(), 0.2, 5, dataindex);
                                    Occ = causeBodyDataReader["Occurance"].ToString();
                                }


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["DetControl"].ToString()), 0.6, 5.2, dataindex);
                                CPCD = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["DetControl"].ToString());

                                if (int.Parse(causeBodyDataReader["Detection"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 5.8, dataindex);
                                    Det = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["Detection"].ToString(), 0.2, 5.8, dataindex);
                                    Det = causeBodyDataReader["Detection"].ToString();
                                }

                                if (int.Parse(causeBodyDataReader["RPN"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.5, 6, dataindex);
                                    RPN = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["RPN"].ToString(), 0.5, 6, dataindex);
                                    RPN = causeBodyDataReader["RPN"].ToString();
                                }


                            }
                            // Set only after both layouts are written, so every later cause takes
                            // the else branch.
                            flag = true;
                        }


                        else
                        {
                            // For the second and later causes the failure-mode columns are written
                            // again before the cause columns, so each cause row carries them. With
                            // three causes, the first shares the failure-mode cells already
                            // written, and causes two and three each rewrite them here.
                            if (flagA3)
                            {
                                // Each fourth argument is the previous one plus the previous third
                                // argument: 0 + 1 = 1, 1 + 1.3 = 2.3, 2.3 + 1.3 = 3.6, 3.6 + 1.4 =
                                // 5, where the effect column starts.
                                setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);

                                setdatacell(dataCell, function, 1.3, 1, dataindex);

                                setdatacell(dataCell, requirement, 1.3, 2.3, dataindex);

                                setdatacell(dataCell, PFM, 1.4, 3.6, dataindex);

                                // These are the field copies set before the loop; in the
                                // zero-severity case they are empty, so these rows get blank
                                // effect and severity cells too.
                                setdatacell(dataCell, this.PEF, 1.9, 5, dataindex);

                                setdatacell(dataCell, this.MaxES, 0.3, 6.9, dataindex);

                                setdatacell(dataCell,classification, 0.4, 7.2, dataindex);

                                // Cause values come from the current reader row, not from the
                                // fields, and the fields are then overwritten with this cause's
                                // values.
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["CauseDescription"].ToString()), 1.3, 7.6, dataindex);
                                PCF = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["CauseDescription"].ToString());


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["PrevControl"].ToString()), 0.9, 8.9, dataindex);
                                CPCP = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["PrevControl"].ToString());

                                if (int.Parse(causeBodyDataReader["Occurance"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 9.8, dataindex);
                                    Occ = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["Occurance"].ToString(), 0.2, 9.8, dataindex);
                                    Occ = causeBodyDataReader["Occurance"].ToString();
                                }
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["DetControl"].ToString()), 0.9, 10, dataindex);
                                CPCD = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["DetControl"].ToString());


                                if (int.Parse(causeBodyDataReader["Detection"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 10.9, dataindex);
                                    Det = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["Detection"].ToString(), 0.2, 10.9, dataindex);
                                    Det = causeBodyDataReader["Detection"].ToString();
                                }

                                // In rows for second and later causes, dataCell is cast to
                                // Stimulsoft's StiText after the RPN cell is written, and its text
                                // is turned 90 degrees; the first cause's RPN cell gets no such
                                // rotation. The cast throws InvalidCastException if dataCell holds
                                // another component type.
                                if (int.Parse(causeBodyDataReader["RPN"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.4, 11.1, dataindex);

                                    ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;

                                    RPN = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["RPN"].ToString(), 0.4, 11.1, dataindex);

                                    ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;

                                    RPN = causeBodyDataReader["RPN"].ToString();
                                }


                            
                           


                            }
                            // A4 repeats the same sequence at its offsets: 0 + 0.8 = 0.8, 0.8 +
                            // 0.5 = 1.3, 1.3 + 0.7 = 2, 2 + 0.6 = 2.6 for the failure-mode
                            // columns, then 3.8 onward for the cause columns.
                            if (flagA4)
                            {
                                setdatacell(dataCell, itemorprocessname, 0.8, 0, dataindex);

                                setdatacell(dataCell, function, 0.5, 0.8, dataindex);

                                setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);

                                setdatacell(dataCell, PFM, 0.6, 2, dataindex);

                                setdatacell(dataCell, this.PEF, 0.6, 2.6, dataindex);

                                setdatacell(dataCell, this.MaxES,  0.2, 3.2, dataindex);

                                setdatacell(dataCell, classification, 0.4, 3.4, dataindex);


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
                                PCF = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["CauseDescription"].ToString());

                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["PrevControl"].ToString()), 0.6, 4.4, dataindex);
                                CPCP = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["PrevControl"].ToString());


                                if (int.Parse(causeBodyDataReader["Occurance"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 5, dataindex);
                                    Occ = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["Occurance"].ToString(), 0.2, 5, dataindex);
                                    Occ = causeBodyDataReader["Occurance"].ToString();
                                }


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(causeBodyDataReader["DetControl"].ToString()), 0.6, 5.2, dataindex);
                                CPCD = ReplaceUnderscore_SingleQuotes(causeBodyDataReader["DetControl"].ToString());

                                if (int.Parse(causeBodyDataReader["Detection"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 5.8, dataindex);
                                    Det = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["Detection"].ToString(), 0.2, 5.8, dataindex);
                                    Det = causeBodyDataReader["Detection"].ToString();
                                }

                                if (int.Parse(causeBodyDataReader["RPN"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.5, 6, dataindex);

                                    ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;

                                    RPN = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, causeBodyDataReader["RPN"].ToString(), 0.5, 6, dataindex);
                                    ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                                    RPN = causeBodyDataReader["RPN"].ToString();
                                }
                            }


                        }

                        // Runs once for every cause, first or later, after PCF, CPCP, Occ, Det and
                        // RPN hold that cause's values.
                        FindInnerCause(CauseID);
                    }
                    causeBodyDataReader.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL branch mirrors the Access branch cell for cell. The difference is
                    // that every cause row is loaded into a DataTable before any is written or
                    // FindInnerCause is called.
                    SqlDataReader causeBodyDataReader = sqlcon.readCause(FMID);
                    DataTable dtable = new DataTable();
                    dtable.Load(causeBodyDataReader);
                    foreach (DataRow dr in dtable.Rows)
                    {
                        // Same per-row rules as the Access loop: CauseID through Convert.ToInt32,
                        // and ratings through int.Parse with 0 shown blank.
                        flagCause = true; int CauseID = Convert.ToInt32(dr["CauseID"]);
                        if (flag == false)
                        {
                            if (flagA3)
                            {
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString()), 1.3, 7.6, dataindex);
                                PCF = ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString());


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString()), 0.9, 8.9, dataindex);
                                CPCP = ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString());

                                if (int.Parse(dr["Occurance"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 9.8, dataindex);
                                    Occ = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["Occurance"].ToString(), 0.2, 9.8, dataindex);
                                    Occ = dr["Occurance"].ToString();
                                }
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString()), 0.9, 10, dataindex);
                                CPCD = ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString());


                                if (int.Parse(dr["Detection"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 10.9, dataindex);
                                    Det = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["Detection"].ToString(), 0.2, 10.9, dataindex);
                                    Det = dr["Detection"].ToString();
                                }

                                if (int.Parse(dr["RPN"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.4, 11.1, dataindex);
                                    RPN = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["RPN"].ToString(), 0.4, 11.1, dataindex);
                                    RPN = dr["RPN"].ToString();
                                }

                            }
                            if (flagA4)
                            {


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
                                PCF = ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString());


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString()), 0.6, 4.4, dataindex);
                                CPCP = ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString());


                                if (int.Parse(dr["Occurance"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 5, dataindex);
                                    Occ = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["Occurance"].ToString(), 0.2, 5, dataindex);
                                    Occ = dr["Occurance"].ToString();
                                }


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString()), 0.6, 5.2, dataindex);
                                CPCD = ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString());

                                if (int.Parse(dr["Detection"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 5.8, dataindex);
                                    Det = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["Detection"].ToString(), 0.2, 5.8, dataindex);
                                    Det = dr["Detection"].ToString();
                                }

                                if (int.Parse(dr["RPN"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.5, 6, dataindex);
                                    RPN = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["RPN"].ToString(), 0.5, 6, dataindex);
                                    RPN = dr["RPN"].ToString();
                                }


                            }
                            // As in the Access loop, every cause after this one takes the else
                            // branch.
                            flag = true;
                        }


                        else
                        {
                            if (flagA3)
                            {
                                setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);

                                setdatacell(dataCell, function, 1.3, 1, dataindex);

                                setdatacell(dataCell, requirement, 1.3, 2.3, dataindex);

                                setdatacell(dataCell, PFM, 1.4, 3.6, dataindex);

                                // The effect and severity copies made before the loop are reused
                                // unchanged for every later cause of this failure mode.
                                setdatacell(dataCell, this.PEF, 1.9, 5, dataindex);

                                setdatacell(dataCell, this.MaxES, 0.3, 6.9, dataindex);

                                setdatacell(dataCell, classification, 0.4, 7.2, dataindex);

                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString()), 1.3, 7.6, dataindex);
                                PCF = ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString());


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString()), 0.9, 8.9, dataindex);
                                CPCP = ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString());

                                if (int.Parse(dr["Occurance"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 9.8, dataindex);
                                    Occ = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["Occurance"].ToString(), 0.2, 9.8, dataindex);
                                    Occ = dr["Occurance"].ToString();
                                }
                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString()), 0.9, 10, dataindex);
                                CPCD = ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString());


                                if (int.Parse(dr["Detection"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 10.9, dataindex);
                                    Det = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["Detection"].ToString(), 0.2, 10.9, dataindex);
                                    Det = dr["Detection"].ToString();
                                }

                                // As in the Access branch, only later-cause rows get the 90-degree
                                // rotation, which again relies on dataCell being a StiText.
                                if (int.Parse(dr["RPN"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.4, 11.1, dataindex);

                                    ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;

                                    RPN = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["RPN"].ToString(), 0.4, 11.1, dataindex);

                                    ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;

                                    RPN = dr["RPN"].ToString();
                                }
                                                           


                            }
                            if (flagA4)
                            {
                                setdatacell(dataCell, itemorprocessname, 0.8, 0, dataindex);

                                setdatacell(dataCell, function, 0.5, 0.8, dataindex);

                                setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);

                                setdatacell(dataCell, PFM, 0.6, 2, dataindex);

                                setdatacell(dataCell, this.PEF, 0.6, 2.6, dataindex);

                                setdatacell(dataCell, this.MaxES, 0.2, 3.2, dataindex);

                                setdatacell(dataCell, classification, 0.4, 3.4, dataindex);


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
                                PCF = ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString());

                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString()), 0.6, 4.4, dataindex);
                                CPCP = ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString());


                                if (int.Parse(dr["Occurance"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 5, dataindex);
                                    Occ = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["Occurance"].ToString(), 0.2, 5, dataindex);
                                    Occ = dr["Occurance"].ToString();
                                }


                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString()), 0.6, 5.2, dataindex);
                                CPCD = ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString());

                                if (int.Parse(dr["Detection"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.2, 5.8, dataindex);
                                    Det = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["Detection"].ToString(), 0.2, 5.8, dataindex);
                                    Det = dr["Detection"].ToString();
                                }

                                // A4 later-cause rows also turn the text 90 degrees after the RPN
                                // cell at 6.
                                if (int.Parse(dr["RPN"].ToString()) == 0)
                                {
                                    setdatacell(dataCell, "", 0.5, 6, dataindex);

                                    ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;

                                    RPN = "";
                                }
                                else
                                {
                                    setdatacell(dataCell, dr["RPN"].ToString(), 0.5, 6, dataindex);
                                    ((Stimulsoft.Report.Components.StiText)dataCell).TextOptions.Angle = 90;
                                    RPN = dr["RPN"].ToString();
                                }
                            }


                        }




                        // FindInnerCause runs while dtable still holds the remaining rows; the
                        // reader itself was already consumed by Load.
                        FindInnerCause(CauseID);
                    }
                   
                }
                // No cause row was read: either readCause returned nothing or the setting matched
                // neither back end. The cause columns and the further columns to their right are
                // then written as blanks so the row still has those cells.
                if (flag == false)
                {
                    if (flagA3)
                    {
                        // A3 blanks the cause columns from 7.6 through 10.9, then the further
                        // columns from 11.5 to 15.5, which this method never fills with data.
                        setdatacell(dataCell, "", 1.3, 7.6, dataindex);
                        setdatacell(dataCell, "", 0.9, 8.9, dataindex);
                        setdatacell(dataCell, "", 0.2, 9.8, dataindex);

                        setdatacell(dataCell, "", 0, 10, dataindex);
                        setdatacell(dataCell, "", 0.9, 10, dataindex);
                        setdatacell(dataCell, "", 0.2, 10.9, dataindex);

                        // These further columns chain from 11.5: 11.5 + 1.1 = 12.6, 12.6 + 0.9 =
                        // 13.5, 13.5 + 1 = 14.5, then 14.7, 14.9, 15.1 and 15.5.
                        setdatacell(dataCell, "", 1.1, 11.5, dataindex);
                        setdatacell(dataCell, "", 0.9, 12.6, dataindex);
                        setdatacell(dataCell, "", 1, 13.5, dataindex);
                        setdatacell(dataCell, "", 0.2, 14.5, dataindex);

                        setdatacell(dataCell, "", 0.2, 14.7, dataindex);
                        setdatacell(dataCell, "", 0.2, 14.9, dataindex);
                        setdatacell(dataCell, "", 0.4, 15.1, dataindex);
                        setdatacell(dataCell, "", 0.5, 15.5, dataindex);
                    }
                    // A4 blanks the cause columns from 3.8 to 6.3 and the further columns chaining
                    // 6.5, 7.3, 8.1, 8.9, 9.1, 9.3, 9.5 and 9.9.
                    if (flagA4)
                    {
                        setdatacell(dataCell, "", 0.6, 3.8, dataindex);
                        setdatacell(dataCell, "", 0.6, 4.4, dataindex);
                        setdatacell(dataCell, "", 0.2, 5.0, dataindex);
                        setdatacell(dataCell, "", 0.6, 5.2, dataindex);
                        setdatacell(dataCell, "", 0.5, 5.8, dataindex);
                        setdatacell(dataCell, "", 0.2, 6.3, dataindex);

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
            #endregion

        #region FindFailureModeInner

        /// <summary>
        /// Counts the extra report rows a failure mode's causes need, without writing cells itself.
        /// Each cause after the first adds one to Cntrow, and FindCauseInner is called for every
        /// cause. For example, three causes add 2 to Cntrow plus whatever the three FindCauseInner
        /// calls add. No causes, or a setting that matches neither back end, leave Cntrow
        /// unchanged.
        /// </summary>
        protected void FindFailureModeInner(int FMID)
        {
            bool flag = false;
            // Marks whether the first cause has been seen; it is what keeps the first cause from
            // adding a row.
            bool flagCause = false;

            if (Properties.Settings.Default.Database == "AccessDB") { 
            OleDbDataReader causeBodyDataReader = con.readCause(FMID);
            // Causes are streamed, and FindCauseInner runs for each one while this reader is still
            // open.
            while (causeBodyDataReader.Read())
            {
                flag = true; 
                int CauseID = Convert.ToInt32(causeBodyDataReader["CauseID"]);
                if (flagCause == false)
                {                    
                    flagCause = true;
                }
                else
                {                    
                    // Incremented before FindCauseInner runs, so that call sees a count that
                    // already includes this cause's row.
                    Cntrow = Cntrow + 1;
                }               
                FindCauseInner(CauseID);
            }
            causeBodyDataReader.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // SQL causes are loaded into a DataTable and counted by the same rule; the reader
                // is closed after the loop.
                SqlDataReader causeBodyDataReader = sqlcon.readCause(FMID);
                DataTable dtable = new DataTable();
                dtable.Load(causeBodyDataReader);
                // flagCause stays true after the first row, so each later row adds exactly one to
                // Cntrow.
                foreach (DataRow dr in dtable.Rows)
                {
                    flag = true;
                    int CauseID = Convert.ToInt32(dr["CauseID"]);
                    if (flagCause == false)
                    {
                        flagCause = true;
                    }
                    else
                    {
                        Cntrow = Cntrow + 1;
                    }
                    FindCauseInner(CauseID);
                }
                causeBodyDataReader.Close();
            }
          }
        #endregion

        
    }

}

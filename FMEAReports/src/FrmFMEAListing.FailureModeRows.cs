/*
 * Builds the failure-mode, cause and action rows of an FMEA listing from either an OLE DB or a SQL
 * Server source, chosen by Settings.Default.Database. FindInnerFailureMode writes the effect,
 * severity and classification cells, then walks each cause and calls FindInnerCause, which walks
 * that cause's actions. Cause values (PCF, CPCP, Occ, CPCD, Det, RPN) and effect values (PEF,
 * MaxES) are kept in fields so later rows can repeat them. FindFailureModeInner and FindCauseInner
 * walk the same causes and actions but only add to Cntrow. Text read from the source has each
 * double underscore turned back into a single quote.
 */
using System;
using System.Data;
using AccessModule;
using SqlModule;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using System.Data.OleDb;
using System.Data.SqlClient;
using FMEAReports.Properties;

namespace FMEAReports
{
	public partial class FrmFMEAListing : Form
	{
		/// <summary>
		/// Every setdatacell call here and in FindInnerCause passes two numbers, and each second
		/// number is the previous call's second plus its first: 0.0+0.8=0.8, 0.8+0.5=1.3, on up to
		/// 9.5+0.4=9.9. If Database is neither "AccessDB" nor "SqlDB", num stays 0, no cause is
		/// read, and every cell from 2.6 onward is blank.
		/// </summary>
		protected void FindInnerFailureMode(int FMID)
		{
			// text collects the effect descriptions, flag records whether any cause row was read,
			// and num holds the top severity.
			var text = "";
			var flag = false;
			var num = 0;
			if (Settings.Default.Database == "AccessDB")
				num = con.getMaxSeverity(FMID);
			else if (Settings.Default.Database == "SqlDB")
				num = sqlcon.getMaxSeverity(FMID);
			// Effects and top severity are written only when the top severity is above zero.
			// Otherwise both cells are blank, and PEF and MaxES are cleared.
			if (num > 0)
			{
				OleDbDataReader oleDbDataReader;
				if (Settings.Default.Database == "AccessDB")
				{
					oleDbDataReader = con.readEffect(FMID);
					while (oleDbDataReader.Read())
					{
						// The description is trimmed at the start before quotes are restored and
						// at the end after. Each one is followed by "\n\n", so effects "Leak " and
						// " Noise" give "Leak\n\nNoise\n\n". If no effect rows come back, an empty
						// string is written.
						var value = ReplaceUnderscore_SingleQuotes(oleDbDataReader["EffectDescription"].ToString().TrimStart()).TrimEnd();
						text = string.Concat(text, value, "\n\n");
					}
					oleDbDataReader.Close();
				}
				else if (Settings.Default.Database == "SqlDB")
				{
					var sqlDataReader = sqlcon.readEffect(FMID);
					// Loading the reader into a DataTable reads all rows before the loop, so the
					// reader is finished before anything else runs on the connection.
					var dataTable = new DataTable();
					dataTable.Load(sqlDataReader);
					foreach (DataRow dataRow in dataTable.Rows)
					{
						var value2 = ReplaceUnderscore_SingleQuotes(dataRow["EffectDescription"].ToString().TrimStart()).TrimEnd();
						text = string.Concat(text, value2, "\n\n");
					}
					sqlDataReader.Close();
				}
				setdatacell(dataCell, text, 0.6, 2.6, dataindex);
				// PEF and MaxES are kept because later cause rows and action rows write them again
				// into their own 2.6 and 3.2 cells.
				PEF = text;
				setdatacell(dataCell, num.ToString(), 0.2, 3.2, dataindex);
				MaxES = num.ToString();
			}
			else
			{
				setdatacell(dataCell, "", 0.6, 2.6, dataindex);
				PEF = "";
				setdatacell(dataCell, "", 0.2, 3.2, dataindex);
				MaxES = "";
			}

			// classification is written whether or not the severity was above zero.
			setdatacell(dataCell, classification, 0.4, 3.4, dataindex);
			// flag3 is false until the first cause has filled the cause cells of the current row.
			// After that, every later cause first writes the leading cells again from the stored
			// fields.
			var flag3 = false;
			if (Settings.Default.Database == "AccessDB")
			{
				OleDbDataReader oleDbDataReader2;
				oleDbDataReader2 = con.readCause(FMID);
				while (oleDbDataReader2.Read())
				{
					flag = true;
					// The CauseID is taken before the cells are written and is passed to
					// FindInnerCause only after the cause's own cells are set. FindInnerCause
					// needs PCF through RPN to hold this cause's values when it writes extra
					// action rows.
					var nextcauseID = Convert.ToInt32(oleDbDataReader2["CauseID"]);
					if (!flag3)
					{
						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDbDataReader2["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
						PCF = ReplaceUnderscore_SingleQuotes(oleDbDataReader2["CauseDescription"].ToString());
						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDbDataReader2["PrevControl"].ToString()), 0.6, 4.4, dataindex);
						CPCP = ReplaceUnderscore_SingleQuotes(oleDbDataReader2["PrevControl"].ToString());
						// Occurance, Detection and RPN must be integer text, because int.Parse
						// throws on anything else, including an empty value. A value of 0 is shown
						// as an empty cell, and the field is cleared so later rows repeat the
						// blank.
						if (int.Parse(oleDbDataReader2["Occurance"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 5.0, dataindex);
							Occ = "";
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader2["Occurance"].ToString(), 0.2, 5.0, dataindex);
							Occ = oleDbDataReader2["Occurance"].ToString();
						}

						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDbDataReader2["DetControl"].ToString()), 0.6, 5.2, dataindex);
						CPCD = ReplaceUnderscore_SingleQuotes(oleDbDataReader2["DetControl"].ToString());

						if (int.Parse(oleDbDataReader2["Detection"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 5.8, dataindex);

							Det = "";
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader2["Detection"].ToString(), 0.2, 5.8, dataindex);
							Det = oleDbDataReader2["Detection"].ToString();
						}

						if (int.Parse(oleDbDataReader2["RPN"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.5, 6.0, dataindex);

							RPN = "";
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader2["RPN"].ToString(), 0.5, 6.0, dataindex);
							RPN = oleDbDataReader2["RPN"].ToString();
						}

						flag3 = true;
					}
					else
					{
						// This is a second or later cause. It writes again the item, function,
						// requirement, PFM, PEF, MaxES and classification cells with the same two
						// numbers as the first row, then the cause cells with this cause's values.
						setdatacell(dataCell, itemorprocessname, 0.8, 0.0, dataindex);

						setdatacell(dataCell, function, 0.5, 0.8, dataindex);

						setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);

						setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);

						setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);

						setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);

						setdatacell(dataCell, classification, 0.4, 3.4, dataindex);

						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDbDataReader2["CauseDescription"].ToString()), 0.6, 3.8, dataindex);
						PCF = ReplaceUnderscore_SingleQuotes(oleDbDataReader2["CauseDescription"].ToString());
						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDbDataReader2["PrevControl"].ToString()), 0.6, 4.4, dataindex);
						CPCP = ReplaceUnderscore_SingleQuotes(oleDbDataReader2["PrevControl"].ToString());
						if (int.Parse(oleDbDataReader2["Occurance"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 5.0, dataindex);
							Occ = "";
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader2["Occurance"].ToString(), 0.2, 5.0, dataindex);
							Occ = oleDbDataReader2["Occurance"].ToString();
						}

						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDbDataReader2["DetControl"].ToString()), 0.6, 5.2, dataindex);
						CPCD = ReplaceUnderscore_SingleQuotes(oleDbDataReader2["DetControl"].ToString());
						if (int.Parse(oleDbDataReader2["Detection"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 5.8, dataindex);
							Det = "";
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader2["Detection"].ToString(), 0.2, 5.8, dataindex);
							Det = oleDbDataReader2["Detection"].ToString();
						}

						// Only in this later-cause branch is dataCell cast to StiText and given a
						// 90 degree text angle after the RPN cell is written. The cast throws
						// InvalidCastException if dataCell holds some other component.
						if (int.Parse(oleDbDataReader2["RPN"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.5, 6.0, dataindex);

							((StiText)dataCell).TextOptions.Angle = 90.0f;


							RPN = "";
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader2["RPN"].ToString(), 0.5, 6.0, dataindex);

							((StiText)dataCell).TextOptions.Angle = 90.0f;

							RPN = oleDbDataReader2["RPN"].ToString();
						}
					}

					// Called once for each cause, in the order the reader returns them, so a
					// cause's action cells follow its cause cells.
					FindInnerCause(nextcauseID);
				}

				oleDbDataReader2.Close();
			}
			else if (Settings.Default.Database == "SqlDB")
			{
				var sqlDataReader2 = sqlcon.readCause(FMID);
				var dataTable2 = new DataTable();
				// All cause rows are buffered in a DataTable, so the nested FindInnerCause query
				// runs after the cause reader has been fully read.
				dataTable2.Load(sqlDataReader2);
				foreach (DataRow dataRow2 in dataTable2.Rows)
				{
					flag = true;
					var nextcauseID2 = Convert.ToInt32(dataRow2["CauseID"]);
					// The SQL path follows the same first-cause and later-cause split as the OLE
					// DB path. Each branch stores the values that FindInnerCause repeats.
					if (!flag3)
					{
						setdatacell(dataCell,
							ReplaceUnderscore_SingleQuotes(dataRow2["CauseDescription"].ToString()), 0.6, 3.8, dataindex);

						PCF = ReplaceUnderscore_SingleQuotes(dataRow2["CauseDescription"].ToString());

						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dataRow2["PrevControl"].ToString()), 0.6, 4.4, dataindex);

						CPCP = ReplaceUnderscore_SingleQuotes(dataRow2["PrevControl"].ToString());

						if (int.Parse(dataRow2["Occurance"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 5.0, dataindex);

							Occ = "";
						}
						else
						{
							setdatacell(dataCell, dataRow2["Occurance"].ToString(), 0.2, 5.0, dataindex);

							Occ = dataRow2["Occurance"].ToString();
						}

						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dataRow2["DetControl"].ToString()), 0.6, 5.2, dataindex);

						CPCD = ReplaceUnderscore_SingleQuotes(dataRow2["DetControl"].ToString());

						if (int.Parse(dataRow2["Detection"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 5.8, dataindex);

							Det = "";
						}
						else
						{
							setdatacell(dataCell, dataRow2["Detection"].ToString(), 0.2, 5.8, dataindex);

							Det = dataRow2["Detection"].ToString();
						}

						if (int.Parse(dataRow2["RPN"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.5, 6.0, dataindex);

							RPN = "";
						}
						else
						{
							setdatacell(dataCell, dataRow2["RPN"].ToString(), 0.5, 6.0, dataindex);

							RPN = dataRow2["RPN"].ToString();
						}

						flag3 = true;
					}
					else
					{
						setdatacell(dataCell, itemorprocessname, 0.8, 0.0, dataindex);

						setdatacell(dataCell, function, 0.5, 0.8, dataindex);

						setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);

						setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);

						setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);

						setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);

						setdatacell(dataCell, classification, 0.4, 3.4, dataindex);

						setdatacell(dataCell,
							ReplaceUnderscore_SingleQuotes(dataRow2["CauseDescription"].ToString()), 0.6, 3.8, dataindex);

						PCF = ReplaceUnderscore_SingleQuotes(dataRow2["CauseDescription"].ToString());

						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dataRow2["PrevControl"].ToString()), 0.6, 4.4, dataindex);

						CPCP = ReplaceUnderscore_SingleQuotes(dataRow2["PrevControl"].ToString());

						if (int.Parse(dataRow2["Occurance"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 5.0, dataindex);

							Occ = "";
						}
						else
						{
							setdatacell(dataCell, dataRow2["Occurance"].ToString(), 0.2, 5.0, dataindex);

							Occ = dataRow2["Occurance"].ToString();
						}

						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dataRow2["DetControl"].ToString()), 0.6, 5.2, dataindex);

						CPCD = ReplaceUnderscore_SingleQuotes(dataRow2["DetControl"].ToString());

						if (int.Parse(dataRow2["Detection"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 5.8, dataindex);

							Det = "";
						}
						else
						{
							setdatacell(dataCell, dataRow2["Detection"].ToString(), 0.2, 5.8, dataindex);

							Det = dataRow2["Detection"].ToString();
						}

						// As in the OLE DB path, only a later cause's RPN cell gets the 90 degree
						// angle.
						if (int.Parse(dataRow2["RPN"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.5, 6.0, dataindex);

							((StiText)dataCell).TextOptions.Angle = 90.0f;

							RPN = "";
						}
						else
						{
							setdatacell(dataCell, dataRow2["RPN"].ToString(), 0.5, 6.0, dataindex);

							((StiText)dataCell).TextOptions.Angle = 90.0f;

							RPN = dataRow2["RPN"].ToString();
						}
					}

					FindInnerCause(nextcauseID2);
				}
			}

			// When no cause row exists, every cell from 3.8 to 9.9 is written blank, so the row
			// has no cause or action text.
			if (!flag)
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

		/// <summary>
		/// Counts rows without writing any cells. Cntrow is raised once for each cause after the
		/// first, and FindCauseInner adds once for each action after the first within a cause. For
		/// causes with 3 and 1 actions this gives 1 + 2 + 0 = 3, one for each time
		/// FindInnerFailureMode and FindInnerCause write the leading cells again.
		/// </summary>
		protected void FindFailureModeInner(int FMID)
		{
			var flag = false;
			var flag2 = false;
			if (Settings.Default.Database == "AccessDB")
			{

				OleDbDataReader oleDbDataReader2 = con.readCause(FMID);
				while (oleDbDataReader2.Read())
				{
					flag = true;
					var nextcauseID = Convert.ToInt32(oleDbDataReader2["CauseID"]);
					if (!flag2)
					{
						flag2 = true;
					}
					else
					{
						// The first cause shares the failure mode's row, so only the second and
						// later causes are counted here.
						Cntrow++;
					}

					// Each cause's actions are counted whether or not the cause was the first one.
					FindCauseInner(nextcauseID);
				}

				oleDbDataReader2.Close();
			}
			else if (Settings.Default.Database == "SqlDB")
			{
				var sqlDataReader2 = sqlcon.readCause(FMID);
				var dataTable = new DataTable();
				dataTable.Load(sqlDataReader2);
				foreach (DataRow dataRow in dataTable.Rows)
				{
					flag = true;
					var value = Convert.ToInt32(dataRow["CauseID"]);
					if (!flag2)
					{
						flag2 = true;
					}
					else
					{
						Cntrow++;
					}

					FindCauseInner(value);
				}

				sqlDataReader2.Close();
			}
		}

		/// <summary>
		/// Writes the action cells, 6.5 through 9.9, for one cause. The first action fills the
		/// current row. Each later action first writes the leading cells again from
		/// itemorprocessname through RPN, so it reads the fields that FindInnerFailureMode set for
		/// the current cause.
		/// </summary>
		protected void FindInnerCause(int CauseID)
		{
			var flag = false;
			var flag2 = false;
			if (Settings.Default.Database == "AccessDB")
			{
				OleDbDataReader oleDbDataReader = con.readAction(CauseID);
				while (oleDbDataReader.Read())
				{
					flag = true;
					if (!flag2)
					{
						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDbDataReader["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);

						var text = "";
						// TargetDate and ActionDate are compared as short date strings, which
						// match to the day in the current culture. A date equal to 1001/01/01 is
						// shown as empty text. A value that cannot be converted to a DateTime
						// throws.
						if (Convert.ToDateTime(oleDbDataReader["TargetDate"].ToString()).ToShortDateString() ==
							Convert.ToDateTime("1001/01/01").ToShortDateString())
							text = "";
						else
							text = Convert.ToDateTime(oleDbDataReader["TargetDate"].ToString()).ToShortDateString();

						// A ResponsiblePerson of 0 gives a space followed by the target date, so
						// an empty date leaves " ". Any other value is looked up with
						// readDisplayName. The name is joined to the date by " \n" here and by two
						// spaces in the SQL path.
						if (int.Parse(oleDbDataReader["ResponsiblePerson"].ToString()) == 0)
						{
							setdatacell(dataCell, " " + text, 0.8, 7.3, dataindex);
						}
						else
						{
							setdatacell(dataCell,
								ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(oleDbDataReader["ResponsiblePerson"].ToString()))) + " \n" +
								text, 0.8, 7.3, dataindex);
						}

						var text2 = "";
						if (Convert.ToDateTime(oleDbDataReader["ActionDate"].ToString()).ToShortDateString() ==
							Convert.ToDateTime("1001/01/01").ToShortDateString())
							text2 = "";
						else
							text2 = Convert.ToDateTime(oleDbDataReader["ActionDate"].ToString()).ToShortDateString();

						// ActionTaken and the action date are joined by two spaces even when the
						// date is empty, so "Reworked" with no date becomes "Reworked  ".
						setdatacell(dataCell,
							ReplaceUnderscore_SingleQuotes(oleDbDataReader["ActionTaken"].ToString()) + "  " + text2, 0.8, 8.1,
							dataindex);

						if (int.Parse(oleDbDataReader["Severity"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 8.9, dataindex);
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader["Severity"].ToString(), 0.2, 8.9, dataindex);
						}

						if (int.Parse(oleDbDataReader["Occurance"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 9.1, dataindex);
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader["Occurance"].ToString(), 0.2, 9.1, dataindex);
						}

						if (int.Parse(oleDbDataReader["Detection"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.2, 9.3, dataindex);
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader["Detection"].ToString(), 0.2, 9.3, dataindex);
						}

						// In the OLE DB path, the action RPN cell gets the 90 degree angle on
						// every action row, the first one included.
						if (int.Parse(oleDbDataReader["RPN"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.4, 9.5, dataindex);

							((StiText)dataCell).TextOptions.Angle = 90.0f;
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader["RPN"].ToString(), 0.4, 9.5, dataindex);

							((StiText)dataCell).TextOptions.Angle = 90.0f;
						}

						// CompletionStatus 0 shows "Complete" and 1 shows "Active". Any other
						// integer writes no cell at 9.9 for that action.
						if (int.Parse(oleDbDataReader["CompletionStatus"].ToString()) == 0)
						{
							setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
						}
						else if (int.Parse(oleDbDataReader["CompletionStatus"].ToString()) == 1)
						{
							setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
						}

						flag2 = true;
					}
					else
					{
						// This is a second or later action. The leading cells and the cause cells
						// are rebuilt from the stored fields before the action's own cells are
						// written.
						setdatacell(dataCell, itemorprocessname, 0.8, 0.0, dataindex);

						setdatacell(dataCell, function, 0.5, 0.8, dataindex);

						setdatacell(dataCell, requirement, 0.7, 1.3, dataindex);

						setdatacell(dataCell, PFM, 0.6, 2.0, dataindex);

						setdatacell(dataCell, PEF, 0.6, 2.6, dataindex);

						setdatacell(dataCell, MaxES, 0.2, 3.2, dataindex);

						setdatacell(dataCell, classification, 0.4, 3.4, dataindex);

						// PCF through RPN hold the values of whichever cause FindInnerFailureMode
						// handled last, which is the cause whose ID was passed in.
						setdatacell(dataCell, PCF, 0.6, 3.8, dataindex);

						setdatacell(dataCell, CPCP, 0.6, 4.4, dataindex);

						setdatacell(dataCell, Occ, 0.2, 5.0, dataindex);

						setdatacell(dataCell, CPCD, 0.6, 5.2, dataindex);

						setdatacell(dataCell, Det, 0.2, 5.8, dataindex);

						setdatacell(dataCell, RPN, 0.5, 6.0, dataindex);

						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(oleDbDataReader["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);

						var text3 = "";
						if (Convert.ToDateTime(oleDbDataReader["TargetDate"].ToString()).ToShortDateString() ==
							Convert.ToDateTime("1001/01/01").ToShortDateString())
							text3 = "";
						else
							text3 = Convert.ToDateTime(oleDbDataReader["TargetDate"].ToString()).ToShortDateString();

						if (int.Parse(oleDbDataReader["ResponsiblePerson"].ToString()) == 0)
							setdatacell(dataCell, " " + text3, 0.8, 7.3, dataindex);
						else
							setdatacell(dataCell,
								ReplaceUnderscore_SingleQuotes(con.readDisplayName(int.Parse(oleDbDataReader["ResponsiblePerson"].ToString()))) +
								" \n" + text3, 0.8, 7.3, dataindex);

						var text4 = "";
						if (Convert.ToDateTime(oleDbDataReader["ActionDate"].ToString()).ToShortDateString() ==
							Convert.ToDateTime("1001/01/01").ToShortDateString())
							text4 = "";
						else
							text4 = Convert.ToDateTime(oleDbDataReader["ActionDate"].ToString()).ToShortDateString();
						
						setdatacell(dataCell,
							ReplaceUnderscore_SingleQuotes(oleDbDataReader["ActionTaken"].ToString()) + "  " + text4, 0.8, 8.1,
							dataindex);

						if (int.Parse(oleDbDataReader["Severity"].ToString()) == 0)
							setdatacell(dataCell, "", 0.2, 8.9, dataindex);
						else
							setdatacell(dataCell, oleDbDataReader["Severity"].ToString(), 0.2, 8.9, dataindex);

						if (int.Parse(oleDbDataReader["Occurance"].ToString()) == 0)
							setdatacell(dataCell, "", 0.2, 9.1, dataindex);
						else
							setdatacell(dataCell, oleDbDataReader["Occurance"].ToString(), 0.2, 9.1, dataindex);

						if (int.Parse(oleDbDataReader["Detection"].ToString()) == 0)
							setdatacell(dataCell, "", 0.2, 9.3, dataindex);
						else
							setdatacell(dataCell, oleDbDataReader["Detection"].ToString(), 0.2, 9.3, dataindex);

						if (int.Parse(oleDbDataReader["RPN"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.4, 9.5, dataindex);

							((StiText)dataCell).TextOptions.Angle = 90.0f;
						}
						else
						{
							setdatacell(dataCell, oleDbDataReader["RPN"].ToString(), 0.4, 9.5, dataindex);

							((StiText)dataCell).TextOptions.Angle = 90.0f;
						}

						if (int.Parse(oleDbDataReader["CompletionStatus"].ToString()) == 0)
							setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
						else if (int.Parse(oleDbDataReader["CompletionStatus"].ToString()) == 1)
							setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
					}
				}

				oleDbDataReader.Close();
			}
			else if (Settings.Default.Database == "SqlDB")
			{
				var dataReader = sqlcon.readAction(CauseID);

				var dataTable = new DataTable();
				// The actions are buffered in a DataTable, as in FindInnerFailureMode. In this
				// path the RPN cell gets no angle change.
				dataTable.Load(dataReader);
				foreach (DataRow dataRow in dataTable.Rows)
				{
					flag = true;
					if (!flag2)
					{
						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dataRow["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);

						var text = "";
						// The SQL path uses 1753/01/01 as its blank-date value. This is the lowest
						// date the SQL Server datetime type can hold.
						if (Convert.ToDateTime(dataRow["TargetDate"].ToString()).ToShortDateString() ==
							Convert.ToDateTime("1753/01/01").ToShortDateString())
							text = "";
						else
							text = Convert.ToDateTime(dataRow["TargetDate"].ToString()).ToShortDateString();

						if (int.Parse(dataRow["ResponsiblePerson"].ToString()) == 0)
						{
							setdatacell(dataCell, " " + text, 0.8, 7.3, dataindex);
						}
						else
						{
							// For SQL the display name comes from sqlcon.readDisplayName and is
							// joined to the date by two spaces.
							setdatacell(dataCell,
								ReplaceUnderscore_SingleQuotes(
									sqlcon.readDisplayName(int.Parse(dataRow["ResponsiblePerson"].ToString()))) + "  " + text, 0.8,
								7.3, dataindex);
						}

						var text2 = "";
						if (Convert.ToDateTime(dataRow["ActionDate"].ToString()).ToShortDateString() ==
							Convert.ToDateTime("1753/01/01").ToShortDateString())
							text2 = "";
						else
							text2 = Convert.ToDateTime(dataRow["ActionDate"].ToString()).ToShortDateString();

						setdatacell(dataCell,
							ReplaceUnderscore_SingleQuotes(dataRow["ActionTaken"].ToString()) + "  " + text2, 0.8, 8.1, dataindex);

						if (int.Parse(dataRow["Severity"].ToString()) == 0)
							setdatacell(dataCell, "", 0.2, 8.9, dataindex);
						else
							setdatacell(dataCell, dataRow["Severity"].ToString(), 0.2, 8.9, dataindex);

						if (int.Parse(dataRow["Occurance"].ToString()) == 0)
							setdatacell(dataCell, "", 0.2, 9.1, dataindex);
						else
							setdatacell(dataCell, dataRow["Occurance"].ToString(), 0.2, 9.1, dataindex);

						if (int.Parse(dataRow["Detection"].ToString()) == 0)
							setdatacell(dataCell, "", 0.2, 9.3, dataindex);
						else
							setdatacell(dataCell, dataRow["Detection"].ToString(), 0.2, 9.3, dataindex);

						if (int.Parse(dataRow["RPN"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.4, 9.5, dataindex);
						}
						else
						{
							setdatacell(dataCell, dataRow["RPN"].ToString(), 0.4, 9.5, dataindex);
						}

						if (int.Parse(dataRow["CompletionStatus"].ToString()) == 0)
							setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
						else if (int.Parse(dataRow["CompletionStatus"].ToString()) == 1)
							setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);

						flag2 = true;
					}
					else
					{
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

						setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dataRow["ReccActionDescription"].ToString()), 0.8, 6.5, dataindex);

						var text3 = "";
						if (Convert.ToDateTime(dataRow["TargetDate"].ToString()).ToShortDateString() ==
							Convert.ToDateTime("1753/01/01").ToShortDateString())
							text3 = "";
						else
							text3 = Convert.ToDateTime(dataRow["TargetDate"].ToString()).ToShortDateString();

						if (int.Parse(dataRow["ResponsiblePerson"].ToString()) == 0)
							setdatacell(dataCell, " " + text3, 0.8, 7.3, dataindex);
						else
							setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(
								sqlcon.readDisplayName(int.Parse(dataRow["ResponsiblePerson"].ToString()))) + "  " + text3, 0.8, 7.3,
								dataindex);

						var text4 = "";
						if (Convert.ToDateTime(dataRow["ActionDate"].ToString()).ToShortDateString() ==
							Convert.ToDateTime("1753/01/01").ToShortDateString())
							text4 = "";
						else
							text4 = Convert.ToDateTime(dataRow["ActionDate"].ToString()).ToShortDateString();

						setdatacell(dataCell,
							ReplaceUnderscore_SingleQuotes(dataRow["ActionTaken"].ToString()) + "  " + text4, 0.8, 8.1, dataindex);

						if (int.Parse(dataRow["Severity"].ToString()) == 0)
							setdatacell(dataCell, "", 0.2, 8.9, dataindex);
						else
							setdatacell(dataCell, dataRow["Severity"].ToString(), 0.2, 8.9, dataindex);

						if (int.Parse(dataRow["Occurance"].ToString()) == 0)
							setdatacell(dataCell, "", 0.2, 9.1, dataindex);
						else
							setdatacell(dataCell, dataRow["Occurance"].ToString(), 0.2, 9.1, dataindex);

						if (int.Parse(dataRow["Detection"].ToString()) == 0)
							setdatacell(dataCell, "", 0.2, 9.3, dataindex);
						else
							setdatacell(dataCell, dataRow["Detection"].ToString(), 0.2, 9.3, dataindex);

						if (int.Parse(dataRow["RPN"].ToString()) == 0)
						{
							setdatacell(dataCell, "", 0.4, 9.5, dataindex);
						}
						else
						{
							setdatacell(dataCell, dataRow["RPN"].ToString(), 0.4, 9.5, dataindex);
						}

						if (int.Parse(dataRow["CompletionStatus"].ToString()) == 0)
							setdatacell(dataCell, "Complete", 0.5, 9.9, dataindex);
						else if (int.Parse(dataRow["CompletionStatus"].ToString()) == 1)
							setdatacell(dataCell, "Active", 0.5, 9.9, dataindex);
					}
				}
			}

			// With no actions, the eight action cells from 6.5 to 9.9 are written blank, so the
			// cause row still has every cell.
			if (!flag)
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
		/// Mirrors the action loop of FindInnerCause but only counts. An action list of n rows adds
		/// n - 1 to Cntrow, and an empty one adds nothing.
		/// </summary>
		protected void FindCauseInner(int CauseID)
		{
			var flag = false;
			var flag2 = false;

			if (Settings.Default.Database == "AccessDB")
			{
 
				OleDbDataReader oleDbDataReader = con.readAction(CauseID);
				while (oleDbDataReader.Read())
				{
					flag = true;
					if (!flag2)
					{
						flag2 = true;
					}
					else
					{
						// Only the second and later actions add to Cntrow, matching the
						// later-action branch of FindInnerCause.
						Cntrow++;
					}
				}

				oleDbDataReader.Close();
			}
			else if (Settings.Default.Database == "SqlDB")
			{
				var dataReader = sqlcon.readAction(CauseID);

				var dataTable = new DataTable();
				dataTable.Load(dataReader);
				foreach (DataRow dataRow in dataTable.Rows)
				{
					flag = true;
					if (!flag2)
					{
						flag2 = true;
					}
					else
					{
						Cntrow++;
					}
				}

				dataReader.Close();
			}
		}

		/// <summary>
		/// Each single quote becomes two underscores, so "O'Ring" becomes "O__Ring". The method
		/// throws NullReferenceException on null input.
		/// </summary>
		public string ReplaceSingleQuotes_Underscore(string value)
		{
			return value.Replace("'", "__");
		}

		/// <summary>
		/// This is the reverse of the method above, so "O__Ring" becomes "O'Ring". Any double
		/// underscore becomes a quote, whatever its origin, so "a____b" becomes "a''b".
		/// </summary>
		public string ReplaceUnderscore_SingleQuotes(string value)
		{
			return value.Replace("__", "'");
		}
	}
}

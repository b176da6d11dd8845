/*
 * Builds an FMEA worksheet in Excel through COM interop and lets the user save and open it. Report
 * writes header rows 1–4 and column headings on row 7, then walks the FMEA tree depth first: Item
 * calls Function, which calls Requirement, then Failure_Modes, Effects, Cause and Action, each
 * level writing its own columns for every record and merging them down over the rows its children
 * used. Each level loads its rows into a DataTable and closes the reader before recursing, reading
 * through SqlDBModule or AccessDB as the Access setting decides at that moment. The row position
 * is threaded through return values: Action and Cause return the next free row, the levels above
 * return the last row they filled. New_Report is a separate path that runs one joined SQL query
 * and writes only the item column, one sheet row per result row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Office.Interop.Excel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using SqlModule;
using System.IO;
using DataTable = System.Data.DataTable;

namespace FMEAWindows
{
    /// <summary>
    /// Holds one FMEA ID and the home form; Report must run before the tree methods because it sets
    /// FMEA_Type, which Item reads, and Item is only reached from Report.
    /// </summary>
    class Excel_Report
    {
        #region Private Variables
        /// <summary>
        /// Classification text that Failure_Modes writes as an empty cell; it is compared after
        /// Trim, so surrounding spaces still match.
        /// </summary>
        private const string STR_SELECT = "- Select -";
        /// <summary>
        /// SQL Server data layer, used whenever Access is false.
        /// </summary>
        private SqlDBModule con = new SqlDBModule();
        // The Access data layer, used when Settings.Database is "AccessDB"; its reads match SqlDBModule's.
        private AccessModule.AccessDB acon;
        /// <summary>
        /// Read from application settings on every use, so each query picks its data layer at the
        /// moment it runs.
        /// </summary>
        private bool Access { get { return Properties.Settings.Default.Database == "AccessDB"; } }
        /// <summary>
        /// Base sheet column (1, column A) for the tree methods; every COLUMNS value is an offset
        /// from it. Report declares a local of the same name and value for the heading row, so
        /// changing this field moves the data but not the headings.
        /// </summary>
        private int Column_Index = 1;
        /// <summary>
        /// Offsets from Column_Index in heading order: COL_FUNCTION = 1 lands in column 2 (B) and
        /// later members count up by one, so COL_ACTION_STATUS = 20 lands in column 21 (U).
        /// Inserting a member shifts every later data column and must be matched in Report's
        /// heading row.
        /// </summary>
        private enum COLUMNS
        {
            COL_FUNCTION = 1, COL_REQUIREMENT, COL_FAILURE_MODES, COL_EFFECTS, COL_EFFSEVERITY,
            COL_CLASSIFICATION, COL_CAUSE_OF_FAILURE, COL_CONTROL_PREVENTION, COL_CAUSE_OCCURRANCE, COL_CONTROL_DETECTION,
            COL_DETECTION, COL_CAUSE_RPN, COL_RECOMMENDED_ACTION, COL_RESPONSIBILITY_AND_TARGET_COMPLETION_DATE, COL_ACTION_TAKEN_AND_COMPLETION_DATE,
            COL_ACTION_SEVERITY, COL_ACTION_OCCURRANCE, COL_ACTION_DETECTION, COL_ACTION_RPN, COL_ACTION_STATUS
        };
        /// <summary>
        /// The names are the text Action writes for CompletionStatus 0 and 1; New_Report's SQL CASE
        /// repeats the same 0 = Complete mapping. Any other stored number is written as its digits,
        /// because Enum.ToString falls back to the numeric value.
        /// </summary>
        private enum COMPLETION_STATUS
        {
            Complete = 0, Active = 1
        }
        /// <summary>
        /// Used only as the column offset of the Status heading (1 + 20 = column 21, U), the same
        /// column as COL_ACTION_STATUS; real column widths are set with literals in Report.
        /// </summary>
        private const int COLUMN_WIDTH = 20;
        /// <summary>
        /// Culture-formatted short date that Action compares against to leave a date out; set once
        /// in the constructor.
        /// </summary>
        private readonly string DEFAULT_DATE;
        #endregion

        #region Properties
        /// <summary>
        /// Key passed to every query the report makes.
        /// </summary>
        private int FMEA_ID { get; set; }
        /// <summary>
        /// Supplies the IscloudLogin flag and ReplaceUnderscore_SingleQuotes, which is applied to
        /// most stored text before it reaches a cell.
        /// </summary>
        private frmHomePage Home_Instance { get; set; }
        /// <summary>
        /// Set by Report from the stored FmeaType; stays null unless that value is "P" or "D".
        /// </summary>
        private string FMEA_Type { get; set; }
        #endregion

        /// <summary>
        /// The SQL layer comes from the field initialiser; only the Access layer's constructor
        /// depends on the form's IscloudLogin flag.
        /// </summary>
        public Excel_Report(int FMEA_ID, frmHomePage Home_Instance)
        {
            this.FMEA_ID = FMEA_ID;
            this.Home_Instance = Home_Instance;
            this.acon = Home_Instance.IscloudLogin ? new AccessModule.AccessDB(true) : new AccessModule.AccessDB();
            // The sentinel for unset dates is kept as a short date string in the current culture,
            // to match how Action formats stored dates. Access stores 1001/01/01, SQL Server 1753/01/01.
            this.DEFAULT_DATE = Convert.ToDateTime(Access ? "1001/01/01" : "1753/01/01").ToShortDateString();
        }

        /// <summary>
        /// Builds, formats and offers to save the full report. Every normal exit returns true: a
        /// failure sets Success to false, the finally block closes the workbook unsaved and quits
        /// Excel, and the exception is rethrown, so callers see the exception rather than false.
        /// </summary>
        public bool Report()
        {
            bool Success = true;
            // A new Excel instance with one empty workbook; each exit path below closes the
            // workbook and quits this instance.
            Microsoft.Office.Interop.Excel.ApplicationClass EXCEL_APP = new Microsoft.Office.Interop.Excel.ApplicationClass();
            Microsoft.Office.Interop.Excel.Workbook WorkBook = EXCEL_APP.Workbooks.Add(System.Reflection.Missing.Value);
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet Sheet = WorkBook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;

                // Heading row; data begins one row lower (row 8) because Item pre-increments its
                // start row.
                int Excel_Start = 7;
                int Column_Index = 1;
                // Used only in the suggested file name.
                string FMEA_Number = Access ? acon.getFMEANumber(this.FMEA_ID) : con.getFMEANumber(this.FMEA_ID);
                string Save_FileName = "";
                // This first read only sets FMEA_Type, which the title and labels below need; the
                // same details are read again after the core team to fill the header cells.
                IDataReader rdr = Access ? (IDataReader)acon.readSelectedFMEADetails(this.FMEA_ID) : con.readSelectedFMEADetails(this.FMEA_ID);
                // Only the first row is looked at, and only "P" or "D" change the type.
                if (rdr.Read())
                {
                    if (rdr["FmeaType"].ToString() == "P")
                        this.FMEA_Type = "P";
                    else if (rdr["FmeaType"].ToString() == "D")
                        this.FMEA_Type = "D";
                }
                rdr.Close();

                Sheet.get_Range("k1", System.Reflection.Missing.Value).Value = "Date : ";
                Sheet.get_Range("l1", System.Reflection.Missing.Value).Value = DateTime.Now.ToShortDateString();
                // Merging E1:J1 lets the title written to E1 span six columns.
                Sheet.get_Range("E1:J1", System.Reflection.Missing.Value).Merge(Type.Missing);
                // "P" gets the process title, file name and "Item :" label; the else branch covers
                // the design type.
                if (this.FMEA_Type.Equals("P"))
                {
                    Sheet.get_Range("E1", System.Reflection.Missing.Value).Value = "Potential Failure Mode and Effects Analysis (Process FMEA)";
                    Save_FileName = "FMEA - " + FMEA_Number + " Report (Process FMEA)";
                    Sheet.get_Range("c2", System.Reflection.Missing.Value).Value = "Item :";
                }
                else
                {
                    Sheet.get_Range("E1", System.Reflection.Missing.Value).Value = "Potential Failure Mode and Effects Analysis (Design FMEA)";
                    Save_FileName = "FMEA - " + FMEA_Number + " Report (Design FMEA)";
                    Sheet.get_Range("c2", System.Reflection.Missing.Value).Value = "System/Sub-System/Component : ";
                }

                // owner collects owner names for the responsibility cell; CoreTeam lists every
                // member tagged (O) or (M). Example: owner X and member Y give owner "X" once the
                // trailing ", " is removed below, and CoreTeam "X (O); Y (M); ", which keeps its
                // final separator.
                StringBuilder owner = new StringBuilder();
                string CoreTeam = "";
                rdr = Access ? (IDataReader)acon.readCoreTeam(this.FMEA_ID) : con.readCoreTeam(this.FMEA_ID);
                while (rdr.Read())
                {
                    // Role "O" marks an owner; any other role is listed as a member.
                    if (rdr["Role"].ToString() == "O")
                    {
                        owner.Append(rdr["DisplayName"].ToString() + ", ");
                        CoreTeam += rdr["DisplayName"].ToString() + " (O); ";
                    }
                    else
                        CoreTeam += rdr["DisplayName"].ToString() + " (M); ";
                }
                rdr.Close();

                //removing the last comma
                if (owner.Length > 0) owner.Remove(owner.Length - 2, 2);
                rdr = Access ? (IDataReader)acon.readSelectedFMEADetails(this.FMEA_ID) : con.readSelectedFMEADetails(this.FMEA_ID);
                // Each returned row rewrites the same header cells, so the last row wins; with no
                // rows the values stay empty.
                while (rdr.Read())
                {
                    Sheet.get_Range("d2", System.Reflection.Missing.Value).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(rdr["SystemName"].ToString());
                    if (FMEA_Type == "P")
                        Sheet.get_Range("f2", System.Reflection.Missing.Value).Value = "Process Responsibility :";
                    else
                        Sheet.get_Range("f2", System.Reflection.Missing.Value).Value = "Design Responsibility :";
                    // Owner names joined by ", ".
                    Sheet.get_Range("g2", System.Reflection.Missing.Value).Value = owner.ToString();
                    Sheet.get_Range("i2", System.Reflection.Missing.Value).Value = "FMEA Number :";
                    // Merging J2:L2 lets the FMEA number span three columns.
                    Sheet.get_Range("j2:l2", System.Reflection.Missing.Value).Merge(Type.Missing);
                    Sheet.get_Range("j2", System.Reflection.Missing.Value).HorizontalAlignment = -4131;
                    Sheet.get_Range("j2", System.Reflection.Missing.Value).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(rdr["FmeaNo"].ToString());

                    // The "\n" splits the label over two lines once wrap text is turned on near
                    // the end.
                    Sheet.get_Range("c3", System.Reflection.Missing.Value).Value = "Model Year(s)/\nProgram(s) :";
                    Sheet.get_Range("d3", System.Reflection.Missing.Value).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(rdr["ModelYearProgram"].ToString());
                    Sheet.get_Range("f3", System.Reflection.Missing.Value).Value = "Key Date :";
                    // Ordinal 6 of the details reader fills Key Date and ordinal 5 fills the
                    // original FMEA date, so both depend on the column order
                    // readSelectedFMEADetails returns. Formatting and reparsing drops the time of
                    // day, leaving a midnight DateTime that Excel shows as a date.
                    Sheet.get_Range("g3", System.Reflection.Missing.Value).Value = Convert.ToDateTime(rdr.GetDateTime(6).ToShortDateString());
                    Sheet.get_Range("i3", System.Reflection.Missing.Value).Value = "Prepared By :";
                    Sheet.get_Range("j3:l3", System.Reflection.Missing.Value).Merge(Type.Missing);
                    Sheet.get_Range("j3", System.Reflection.Missing.Value).HorizontalAlignment = -4131;
                    Sheet.get_Range("j3", System.Reflection.Missing.Value).Value = rdr["PreparedBy"].ToString();
                    Sheet.get_Range("c4", System.Reflection.Missing.Value).Value = "Core Team :";
                    // D4:H4 is merged so the core team list has five columns of room.
                    Sheet.get_Range("d4:h4", System.Reflection.Missing.Value).Merge(Type.Missing);
                    Sheet.get_Range("d4", System.Reflection.Missing.Value).Value = CoreTeam.ToString();
                    Sheet.get_Range("d4", System.Reflection.Missing.Value).HorizontalAlignment = -4131;
                    Sheet.get_Range("i4", System.Reflection.Missing.Value).Value = "FMEA Date(orig.) :";
                    Sheet.get_Range("j4", System.Reflection.Missing.Value).Value = Convert.ToDateTime(rdr.GetDateTime(5).ToShortDateString());
                }
                rdr.Close();

                // The two-corner get_Range spans A1:U6, making the whole header block bold. The
                // headings that follow are written cell by cell at Excel_Start, 21 of them in
                // columns A–U, and must stay in COLUMNS order.
                Sheet.get_Range("A1:A6", "U1:U6").Font.Bold = true;
                (Sheet.Cells[Excel_Start, Column_Index] as Microsoft.Office.Interop.Excel.Range).Value = "Process StepID/\r\nProcess Name";
                (Sheet.Cells[Excel_Start, Column_Index + 1] as Microsoft.Office.Interop.Excel.Range).Value = "Function";
                (Sheet.Cells[Excel_Start, Column_Index + 2] as Microsoft.Office.Interop.Excel.Range).Value = "Requirement";
                (Sheet.Cells[Excel_Start, Column_Index + 3] as Microsoft.Office.Interop.Excel.Range).Value = "Potential\r\nFailure\r\nMode";
                (Sheet.Cells[Excel_Start, Column_Index + 4] as Microsoft.Office.Interop.Excel.Range).Value = "Potential\r\nEffect(s)\r\nof Failure";
                (Sheet.Cells[Excel_Start, Column_Index + 5] as Microsoft.Office.Interop.Excel.Range).Value = "Severity";
                (Sheet.Cells[Excel_Start, Column_Index + 6] as Microsoft.Office.Interop.Excel.Range).Value = "Classification";
                (Sheet.Cells[Excel_Start, Column_Index + 7] as Microsoft.Office.Interop.Excel.Range).Value = "Potential\r\nCause(s)\r\n of Failure";
                (Sheet.Cells[Excel_Start, Column_Index + 8] as Microsoft.Office.Interop.Excel.Range).Value = "Controls\r\nPrevention";
                (Sheet.Cells[Excel_Start, Column_Index + 9] as Microsoft.Office.Interop.Excel.Range).Value = "Occurrence";
                (Sheet.Cells[Excel_Start, Column_Index + 10] as Microsoft.Office.Interop.Excel.Range).Value = "Controls\r\nDetection";
                (Sheet.Cells[Excel_Start, Column_Index + 11] as Microsoft.Office.Interop.Excel.Range).Value = "Detection";
                (Sheet.Cells[Excel_Start, Column_Index + 12] as Microsoft.Office.Interop.Excel.Range).Value = "RPN";
                (Sheet.Cells[Excel_Start, Column_Index + 13] as Microsoft.Office.Interop.Excel.Range).Value = "Recommended\r\nAction";
                (Sheet.Cells[Excel_Start, Column_Index + 14] as Microsoft.Office.Interop.Excel.Range).Value = "Responsibility\r\n& Target\r\nCompletion\r\nDate";
                (Sheet.Cells[Excel_Start, Column_Index + 15] as Microsoft.Office.Interop.Excel.Range).Value = "Action Taken &\r\nCompletion\r\nDate";
                (Sheet.Cells[Excel_Start, Column_Index + 16] as Microsoft.Office.Interop.Excel.Range).Value = "Severity";
                (Sheet.Cells[Excel_Start, Column_Index + 17] as Microsoft.Office.Interop.Excel.Range).Value = "Occurrence";
                (Sheet.Cells[Excel_Start, Column_Index + 18] as Microsoft.Office.Interop.Excel.Range).Value = "Detection";
                (Sheet.Cells[Excel_Start, Column_Index + 19] as Microsoft.Office.Interop.Excel.Range).Value = "RPN";
                (Sheet.Cells[Excel_Start, Column_Index + COLUMN_WIDTH] as Microsoft.Office.Interop.Excel.Range).Value = "Status";
                // Shades the heading row A7:U7.
                Sheet.get_Range(Sheet.get_Range("A7", Type.Missing), Sheet.get_Range("U7", Type.Missing)).Interior.Color = System.Drawing.Color.LightGray.ToArgb();

                #region Item Report
                // Item fills rows from 8 on and returns the last row used, which bounds the
                // borders below; with no items it returns 7, so only the heading row gets borders.
                int Excel_Last = Item(ref Sheet, Excel_Start);
                // Widths are set per span: A–E 20, H–I 20, K 25, N–P 20, F–G 15, J 10, L–M 10, Q–U
                // 10. ColumnWidth applies to whole columns, so the row bound does not limit it.
                Sheet.get_Range("A1:A" + Excel_Last, "E1:E" + Excel_Last).ColumnWidth = 20;
                Sheet.get_Range("H1:H" + Excel_Last, "I1:I" + Excel_Last).ColumnWidth = 20;
                Sheet.get_Range("K1:K" + Excel_Last, Type.Missing).ColumnWidth = 25;
                Sheet.get_Range("N1:N" + Excel_Last, "P1:P" + Excel_Last).ColumnWidth = 20;
                Sheet.get_Range("F1:F" + Excel_Last, "G1:G" + Excel_Last).ColumnWidth = 15;
                Sheet.get_Range("J1:J" + Excel_Last, Type.Missing).ColumnWidth = 10;
                Sheet.get_Range("L1:L" + Excel_Last, "M1:M" + Excel_Last).ColumnWidth = 10;
                Sheet.get_Range("Q1:Q" + Excel_Last, "U1:U" + Excel_Last).ColumnWidth = 10;
                // Black borders on every cell from the heading row to the last data row across
                // A–U.
                Sheet.get_Range("A" + Excel_Start + ":A" + Excel_Last, "U" + Excel_Start + ":U" + Excel_Last).Borders.Color = System.Drawing.Color.Black.ToArgb();
                // Wrap text lets the \r\n headings, the "\n" labels and the joined effect text
                // show on several lines; every cell is then centred both ways (-4108 is Excel's
                // centre alignment value).
                Sheet.Columns.WrapText = true;
                Sheet.Cells.HorizontalAlignment = -4108;
                Sheet.Cells.VerticalAlignment = -4108;
                #endregion

                // The dialog offers only .xlsx and suggests the name built above, e.g. "FMEA - "
                // plus the number plus " Report (Process FMEA)".
                SaveFileDialog DLG = new SaveFileDialog();
                DLG.Filter = ".xlsx|*.xlsx";
                DLG.FileName = Save_FileName;
                if (DLG.ShowDialog() == DialogResult.OK)
                {
                    // The workbook is saved, closed and Excel quit before the file is handed to
                    // the system opener.
                    WorkBook.SaveAs(DLG.FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    WorkBook.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    EXCEL_APP.Quit();
                    // Opens the saved file with the program associated with it.
                    if (File.Exists(DLG.FileName))
                    {
                        if (Environment.OSVersion.Platform == PlatformID.Unix)   // Mono does not hand a document to the desktop's opener
                            System.Diagnostics.Process.Start("xdg-open", "\"" + DLG.FileName.Replace('\\', '/') + "\"");
                        else
                            System.Diagnostics.Process.Start(DLG.FileName);
                    }
                }
                else
                {
                    // A cancelled save closes the workbook unsaved and quits Excel.
                    WorkBook.Close(false, Type.Missing, Type.Missing);
                    EXCEL_APP.Quit();
                }
            }
            catch (Exception ex)
            {
                // Marks the failure for the finally block; the success and cancel paths already
                // clean up inside the try.
                Success = false;
                throw ex;
            }
            finally
            {
                // Runs only after a failure, since the other paths have already closed the
                // workbook and quit Excel.
                if (!Success)
                {
                    WorkBook.Close(false, Type.Missing, Type.Missing);
                    EXCEL_APP.Quit();
                }
            }
            return Success;
        }

        #region Item
        /// <summary>
        /// Writes one block per item under the heading row. Start_Row is pre-incremented, so the
        /// first item lands one row below it; Function returns that item's last row, column A is
        /// merged over the block, and Start_Row moves to that last row so the next pre-increment
        /// starts directly below. Returns the last row written, or the input row when there are no
        /// items. Example from row 7: an item whose tree spans two rows takes rows 8–9 and 9 is
        /// returned.
        /// </summary>
        private int Item(ref Microsoft.Office.Interop.Excel.Worksheet sheet, int Start_Row)
        {
            int Item_Last = 0;
            IDataReader rdr = Access ? (IDataReader)acon.readItemDetails(this.FMEA_ID) : con.readItemDetails(this.FMEA_ID);
            DataTable Item_Table = new DataTable();
            // Loading reads every row, so the reader is closed before the nested queries open
            // their own.
            Item_Table.Load(rdr);
            rdr.Close();
            foreach (DataRow row in Item_Table.Rows)
            {
                // Process FMEAs show step ID and description joined by "-", e.g. step 10 and
                // "Weld" give "10-Weld"; other types show the description alone.
                if (FMEA_Type.Equals("P"))
                {
                    (sheet.Cells[++Start_Row, Column_Index] as Microsoft.Office.Interop.Excel.Range).Value = Convert.ToString(row["ProcessStepID"]) + "-" + Convert.ToString(row["ItemDescription"]);
                }
                else
                {
                    (sheet.Cells[++Start_Row, Column_Index] as Microsoft.Office.Interop.Excel.Range).Value = row["ItemDescription"];
                }
                Item_Last = Function(ref sheet, Start_Row, Convert.ToInt32(row["ItemID"]));
                // Merges column A over the item's rows so its text sits once beside all its
                // children.
                sheet.get_Range(sheet.Cells[Start_Row, Column_Index], sheet.Cells[Item_Last, Column_Index]).Merge(Type.Missing);
                Start_Row = Item_Last;
            }
            return Start_Row;
        }
        #endregion

        #region Function
        /// <summary>
        /// Writes each function of an item in column B from Fun_Row on and returns the last row
        /// used. Each function takes the rows its requirements need, its cell is merged over them,
        /// and the next function starts one row lower. With no functions Fun_Row is bumped once, so
        /// the return value Fun_Row - 1 equals the input row and an empty item still occupies one
        /// row.
        /// </summary>
        private int Function(ref Microsoft.Office.Interop.Excel.Worksheet sheet, int Fun_Row, int Item_Id)
        {
            int Fun_Last = 0;
            IDataReader fun_rdr = Access ? (IDataReader)acon.readFuncDetails(Item_Id) : con.readFuncDetails(Item_Id);
            DataTable Function_Table = new DataTable();
            Function_Table.Load(fun_rdr);
            fun_rdr.Close();
            if (Function_Table.Rows.Count <= 0) { Fun_Row++; }
            foreach (DataRow fun_row in Function_Table.Rows)
            {
                (sheet.Cells[Fun_Row, Column_Index + (int)COLUMNS.COL_FUNCTION] as Microsoft.Office.Interop.Excel.Range).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(Convert.ToString(fun_row["FunctionDescription"]));
                Fun_Last = Requirement(ref sheet, Fun_Row, Convert.ToInt32(fun_row["FunctionID"]));
                sheet.get_Range(sheet.Cells[Fun_Row, Column_Index + (int)COLUMNS.COL_FUNCTION], sheet.Cells[Fun_Last, Column_Index + (int)COLUMNS.COL_FUNCTION]).Merge(Type.Missing);
                // The next function starts below this one's last row; the final return subtracts
                // that extra 1.
                Fun_Row = Fun_Last + 1;
            }
            return Fun_Row - 1;
        }
        #endregion

        #region Requirement
        /// <summary>
        /// Same pattern one level down in column C, one block per requirement of the function whose
        /// ID arrives as Req_ID. Returns the last row used, or the input row when there are none,
        /// so an empty function still takes one row.
        /// </summary>
        private int Requirement(ref Microsoft.Office.Interop.Excel.Worksheet sheet, int Row, int Req_ID)
        {
            int Req_Last = 0;
            IDataReader req_rdr = Access ? (IDataReader)acon.readReqDetails(Req_ID) : con.readReqDetails(Req_ID);
            DataTable Req_Table = new DataTable();
            Req_Table.Load(req_rdr);
            req_rdr.Close();
            if (Req_Table.Rows.Count <= 0) { Row++; }
            foreach (DataRow req_row in Req_Table.Rows)
            {
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_REQUIREMENT] as Microsoft.Office.Interop.Excel.Range).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(Convert.ToString(req_row["ReqDescription"]));
                Req_Last = Failure_Modes(ref sheet, Row, Convert.ToInt32(req_row["ReqID"]));
                sheet.get_Range(sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_REQUIREMENT], sheet.Cells[Req_Last, Column_Index + (int)COLUMNS.COL_REQUIREMENT]).Merge(Type.Missing);
                // Next requirement starts directly below the rows this one used.
                Row = Req_Last + 1;
            }
            return Row - 1;
        }
        #endregion

        #region Failure Modes
        /// <summary>
        /// Writes each failure mode of the requirement whose ID arrives as Req_ID in column D, and
        /// its classification in column G, merging both cells over the rows Effects fills. Returns
        /// the last row used, or the input row when there are none.
        /// </summary>
        private int Failure_Modes(ref Microsoft.Office.Interop.Excel.Worksheet sheet, int Row, int Req_ID)
        {
            int FM_Last = 0;
            IDataReader fm_rdr = Access ? (IDataReader)acon.readFMDetails(Req_ID) : con.readFMDetails(Req_ID);
            DataTable FM_Table = new DataTable();
            FM_Table.Load(fm_rdr);
            fm_rdr.Close();
            if (FM_Table.Rows.Count <= 0) { Row++; }
            foreach (DataRow fm_row in FM_Table.Rows)
            {
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_FAILURE_MODES] as Microsoft.Office.Interop.Excel.Range).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(Convert.ToString(fm_row["FailureModeDescription"]));
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CLASSIFICATION] as Microsoft.Office.Interop.Excel.Range).Value = Convert.ToString(fm_row["Classification"]).Trim().Equals(STR_SELECT) ? ("") : Convert.ToString(fm_row["Classification"]).Trim();
                // Effects returns the last row this failure mode used.
                FM_Last = Effects(ref sheet, Row, Convert.ToInt32(fm_row["FailureModeID"]));
                sheet.get_Range(sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_FAILURE_MODES], sheet.Cells[FM_Last, Column_Index + (int)COLUMNS.COL_FAILURE_MODES]).Merge(Type.Missing);
                sheet.get_Range(sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CLASSIFICATION], sheet.Cells[FM_Last, Column_Index + (int)COLUMNS.COL_CLASSIFICATION]).Merge(Type.Missing);
                Row = FM_Last + 1;
            }
            return Row - 1;
        }
        #endregion

        #region Effects
        /// <summary>
        /// Puts all effects of one failure mode into one merged cell in column E and their highest
        /// severity into a merged cell in column F, both spanning the rows the causes need. Texts
        /// are joined with a blank line after each; the severity starts at int.MinValue so the
        /// first effect always sets it, e.g. severities 3, 7, 5 give 7. Causes are written once per
        /// distinct FailureModeID found among the effect rows, not once per effect. Cause returns
        /// the next free row, hence the final Row - 1.
        /// </summary>
        private int Effects(ref Microsoft.Office.Interop.Excel.Worksheet sheet, int Row, int FM_ID)
        {
            int Cur_Row = Row;
            // FailureModeIDs already passed to Cause, so repeated effect rows do not write the
            // causes twice.
            List<int> FM_List = new List<int>();
            IDataReader eff_rdr = Access ? (IDataReader)acon.readEffect(FM_ID) : con.readEffect(FM_ID);
            DataTable effect_Table = new DataTable();
            effect_Table.Load(eff_rdr);
            eff_rdr.Close();
            int eff_sev = int.MinValue;
            string Effect = "";
            foreach (DataRow eff_row in effect_Table.Rows)
            {

                // ReplaceUnderscore_SingleQuotes is applied to the text with its "\n\n" already
                // appended.
                Effect = Effect + Home_Instance.ReplaceUnderscore_SingleQuotes(Convert.ToString(eff_row["EffectDescription"]) + "\n\n");
                if (Convert.ToInt32(eff_row["EffSeverity"]) > eff_sev)
                {
                    eff_sev = Convert.ToInt32(eff_row["EffSeverity"]);
                }
                if (!FM_List.Contains(Convert.ToInt32(eff_row["FailureModeID"])))
                {
                    // Row moves to the next free row after this failure mode's causes and actions.
                    Row = Cause(ref sheet, Row, Convert.ToInt32(eff_row["FailureModeID"]));
                    FM_List.Add(Convert.ToInt32(eff_row["FailureModeID"]));
                }
            }
            // With no effects the causes are written here, and no merge is made.
            if (effect_Table.Rows.Count <= 0) { Row = Cause(ref sheet, Row, FM_ID); }
            else
            {
                // Merges from the first row to the last row the causes used; each value is written
                // after its merge into the top-left cell, which is the one a merged range shows.
                sheet.get_Range(sheet.Cells[Cur_Row, Column_Index + (int)COLUMNS.COL_EFFSEVERITY], sheet.Cells[Row - 1, Column_Index + (int)COLUMNS.COL_EFFSEVERITY]).Merge(Type.Missing);
                (sheet.Cells[Cur_Row, Column_Index + (int)COLUMNS.COL_EFFSEVERITY] as Microsoft.Office.Interop.Excel.Range).Value = eff_sev;
                sheet.get_Range(sheet.Cells[Cur_Row, Column_Index + (int)COLUMNS.COL_EFFECTS], sheet.Cells[Row - 1, Column_Index + (int)COLUMNS.COL_EFFECTS]).Merge(Type.Missing);
                (sheet.Cells[Cur_Row, Column_Index + (int)COLUMNS.COL_EFFECTS] as Microsoft.Office.Interop.Excel.Range).Value = Effect;
            }
            return Row - 1;
        }
        #endregion

        #region Cause
        /// <summary>
        /// Writes each cause of a failure mode in columns H–M (text, prevention, occurrence,
        /// detection control, detection, RPN) and merges those six cells over the rows its actions
        /// take. Unlike the levels above it returns the next free row. A cause with no actions
        /// still gets one row because Action then returns Row + 1; with no causes Row is bumped
        /// once so the failure mode keeps one row. Example: a cause at row 10 with two actions
        /// fills 10–11, merges 10–11 and returns 12.
        /// </summary>
        private int Cause(ref Microsoft.Office.Interop.Excel.Worksheet sheet, int Row, int FM_ID)
        {
            // Overwritten for each cause; the value returned is Row, not this.
            int Action_Last = Row;
            IDataReader cause_rdr = Access ? (IDataReader)acon.readCause(FM_ID) : con.readCause(FM_ID);
            DataTable cause_Table = new DataTable();
            cause_Table.Load(cause_rdr);
            cause_rdr.Close();
            if (cause_Table.Rows.Count <= 0) { Row++; }
            foreach (DataRow cause_row in cause_Table.Rows)
            {
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CAUSE_OF_FAILURE] as Microsoft.Office.Interop.Excel.Range).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(Convert.ToString(cause_row["CauseDescription"]));
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CONTROL_PREVENTION] as Microsoft.Office.Interop.Excel.Range).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(Convert.ToString(cause_row["PrevControl"]));
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CAUSE_OCCURRANCE] as Microsoft.Office.Interop.Excel.Range).Value = Return_Empty_String(cause_row["Occurance"]);
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CONTROL_DETECTION] as Microsoft.Office.Interop.Excel.Range).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(Convert.ToString(cause_row["DetControl"]));
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_DETECTION] as Microsoft.Office.Interop.Excel.Range).Value = Return_Empty_String(cause_row["Detection"]);
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CAUSE_RPN] as Microsoft.Office.Interop.Excel.Range).Value = Return_Empty_String(cause_row["RPN"]);
                // Action returns the next free row, so the merges below end at Action_Last - 1.
                Action_Last = Action(ref sheet, Row, Convert.ToInt32(cause_row["CauseID"]));
                sheet.get_Range(sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CAUSE_OF_FAILURE], sheet.Cells[Action_Last - 1, Column_Index + (int)COLUMNS.COL_CAUSE_OF_FAILURE]).Merge(Type.Missing);
                sheet.get_Range(sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CONTROL_PREVENTION], sheet.Cells[Action_Last - 1, Column_Index + (int)COLUMNS.COL_CONTROL_PREVENTION]).Merge(Type.Missing);
                sheet.get_Range(sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CAUSE_OCCURRANCE], sheet.Cells[Action_Last - 1, Column_Index + (int)COLUMNS.COL_CAUSE_OCCURRANCE]).Merge(Type.Missing);
                sheet.get_Range(sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CONTROL_DETECTION], sheet.Cells[Action_Last - 1, Column_Index + (int)COLUMNS.COL_CONTROL_DETECTION]).Merge(Type.Missing);
                sheet.get_Range(sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_DETECTION], sheet.Cells[Action_Last - 1, Column_Index + (int)COLUMNS.COL_DETECTION]).Merge(Type.Missing);
                sheet.get_Range(sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_CAUSE_RPN], sheet.Cells[Action_Last - 1, Column_Index + (int)COLUMNS.COL_CAUSE_RPN]).Merge(Type.Missing);
                Row = Action_Last;
            }
            return Row;
        }
        #endregion

        #region Action
        /// <summary>
        /// Writes one row per action in columns N–U and returns the row after the last one; with no
        /// actions it returns Row + 1, leaving one blank action row. Row is advanced inside the
        /// status write, the last cell of each action.
        /// </summary>
        private int Action(ref Microsoft.Office.Interop.Excel.Worksheet sheet, int Row, int Cause_ID)
        {
            string Resp_Row = "";
            string ResAction_Row;
            IDataReader action_rdr = Access ? (IDataReader)acon.readAction(Cause_ID) : con.readAction(Cause_ID);
            DataTable action_Table = new DataTable();
            action_Table.Load(action_rdr);
            action_rdr.Close();
            if (action_Table.Rows.Count <= 0) { Row++; }
            foreach (DataRow action_row in action_Table.Rows)
            {
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_RECOMMENDED_ACTION] as Microsoft.Office.Interop.Excel.Range).Value = Home_Instance.ReplaceUnderscore_SingleQuotes(Convert.ToString(action_row["ReccActionDescription"]));
                // Responsibility cell: the display name looked up from the ResponsiblePerson ID, a
                // line break, then the target date. An empty ID leaves only the date, and a date
                // equal to DEFAULT_DATE is left out, so a name with no date gives the name
                // followed by "\n".
                Resp_Row = string.IsNullOrEmpty(Convert.ToString(action_row["ResponsiblePerson"])) ? "" : Home_Instance.ReplaceUnderscore_SingleQuotes(Access ? acon.readDisplayName(Convert.ToInt32(action_row["ResponsiblePerson"])) : con.readDisplayName(Convert.ToInt32(action_row["ResponsiblePerson"]))) + "\n";
                // DEFAULT_DATE (1753-01-01, the SQL Server datetime minimum, or Access's 1001-01-01)
                // is used here as "no date". The values are compared as short date strings, so both sides must use
                // the same culture format.
                Resp_Row += Convert.ToDateTime(action_row["TargetDate"]).ToShortDateString().Equals(DEFAULT_DATE) ? ("") : Convert.ToDateTime(action_row["TargetDate"]).ToShortDateString();
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_RESPONSIBILITY_AND_TARGET_COMPLETION_DATE] as Microsoft.Office.Interop.Excel.Range).Value = Resp_Row;
                // Same layout for the action taken and its completion date, with ActionDate
                // compared against DEFAULT_DATE.
                ResAction_Row = string.IsNullOrEmpty(Convert.ToString(action_row["ActionTaken"])) ? "" : Home_Instance.ReplaceUnderscore_SingleQuotes(Convert.ToString(action_row["ActionTaken"])) + "\n";
                ResAction_Row += Convert.ToDateTime(action_row["ActionDate"]).ToShortDateString().Equals(DEFAULT_DATE) ? ("") : Convert.ToDateTime(action_row["ActionDate"]).ToShortDateString();
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_ACTION_TAKEN_AND_COMPLETION_DATE] as Microsoft.Office.Interop.Excel.Range).Value = ResAction_Row;
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_ACTION_SEVERITY] as Microsoft.Office.Interop.Excel.Range).Value = Return_Empty_String(action_row["Severity"]);
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_ACTION_OCCURRANCE] as Microsoft.Office.Interop.Excel.Range).Value = Return_Empty_String(action_row["Occurance"]);
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_ACTION_DETECTION] as Microsoft.Office.Interop.Excel.Range).Value = Return_Empty_String(action_row["Detection"]);
                (sheet.Cells[Row, Column_Index + (int)COLUMNS.COL_ACTION_RPN] as Microsoft.Office.Interop.Excel.Range).Value = Return_Empty_String(action_row["RPN"]);
                (sheet.Cells[Row++, Column_Index + (int)COLUMNS.COL_ACTION_STATUS] as Microsoft.Office.Interop.Excel.Range).Value = ((COMPLETION_STATUS)Convert.ToInt32(action_row["CompletionStatus"])).ToString();
            }
            return Row;
        }
        #endregion

        #region Return_Empty_String
        /// <summary>
        /// Turns a rating or RPN into cell text, blanking anything that is not a whole number or is
        /// zero. Examples: 7 gives "7", 0 gives "", DBNull (which Convert.ToString turns into an
        /// empty string) gives "", and "4.5" fails the integer parse and gives "".
        /// </summary>
        private string Return_Empty_String(object Value)
        {
            int result = 0;
            return ((!Int32.TryParse(Convert.ToString(Value), out result)) || result == 0) ? ("") : (result.ToString());
        }
        #endregion

        #region New_Report
        /// <summary>
        /// Alternative report built from one joined SQL Server query on SqlDBModule.connstring,
        /// whatever the Access setting. Each result row becomes one sheet row, but only column A is
        /// written: the item text at the first row of each new FunctionID, with column A merged
        /// over the previous function's rows when that function had more than one. Example with
        /// FunctionIDs 4, 4, 9: row 1 starts 4, row 2 sets Alive, row 3 starts 9 and merges A1:A2.
        /// The workbook is saved to the desktop and opened.
        /// </summary>
        public void New_Report()
        {
            Microsoft.Office.Interop.Excel.ApplicationClass EXCEL_APP = new Microsoft.Office.Interop.Excel.ApplicationClass();
            Microsoft.Office.Interop.Excel.Workbook WorkBook = EXCEL_APP.Workbooks.Add(System.Reflection.Missing.Value);
            Microsoft.Office.Interop.Excel.Worksheet Sheet = WorkBook.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            SqlConnection myconn = new SqlConnection(SqlDBModule.connstring);
            try
            {
                myconn.Open();

                Sheet.Cells.HorizontalAlignment = -4108;
                Sheet.Cells.VerticalAlignment = -4108;
                int Row_Start = 1;
                int Column_Start = 1;
                int Row_Action = 1;
                string FMEA_Number = Access ? acon.getFMEANumber(this.FMEA_ID) : con.getFMEANumber(this.FMEA_ID);
                bool Alive = false;
                List<int> Function_List = new List<int>();

                // Inner joins from item to failure mode drop items lacking a function, requirement
                // or failure mode; effects, causes and actions are left joins and may be null.
                // Causes join on the effect's FailureModeID, so each cause repeats once per
                // effect. Ordering by function keeps one function's rows together, which the
                // grouping below relies on.
                SqlCommand cmd = new SqlCommand("select item.ItemID,item.ProcessStepID,item.ItemDescription, fun.FunctionID ,fun.FunctionDescription, req.ReqID ,req.ReqDescription, fm.FailureModeID ,fm.FailureModeDescription, fm.Classification, effect.EffectID ,effect.EffectDescription,effect.EffSeverity, cause.CauseID ,cause.CauseDescription,cause.PrevControl, cause.Occurance as cause_occ , cause.DetControl ,cause.Detection, cause.RPN, action_.ActionID ,action_.ReccActionDescription, action_.ResponsiblePerson+action_.TargetDate as Rep_Date, action_.ActionTaken+CAST(action_.ActionDate AS varchar(30)) as Action_Taken_Date, action_.Severity as Action_Sev, action_.Occurance, action_.Detection, action_.RPN, (case when action_.CompletionStatus = 0 then 'Complete' else 'Active' end) as Status_ From tblFMEAItemMaster item join tblItemFunctionMaster fun ON item.ItemID = fun.ItemID join tblFunctionReqMaster req ON fun.FunctionID = req.FunctionID join tblReqFailureModeMaster fm ON req.ReqID = fm.ReqID left join tblFailureModeEffect effect ON fm.FailureModeID = effect.FailureModeID left join tblFailureModeCause cause ON effect.FailureModeID = cause.FailureModeID left join tblCauseAction action_ ON cause.CauseID = action_.CauseID where item.FMEAID = @FMEAID" +
" order by fun.FunctionId", myconn);
                // FMEA_ID goes in as a parameter rather than into the query text.
                cmd.Parameters.AddWithValue("@FMEAID", FMEA_ID);
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    // A FunctionID not seen before starts a new group.
                    if (!Function_List.Contains(Convert.ToInt32((rdr["FunctionID"]))))
                    {
                        Function_List.Add(Convert.ToInt32((rdr["FunctionID"])));
                        if (Alive)
                        {
                            // Merges the previous function's group from its first row down to the
                            // row above the current one, where the new group starts.
                            Sheet.get_Range(Sheet.Cells[Row_Start, Column_Start], Sheet.Cells[Row_Action - 1, Column_Start]).Merge(Type.Missing);
                        }
                        // The new group starts at the current row, where the item text is written.
                        Row_Start = Row_Action;
                        (Sheet.Cells[Row_Start, Column_Start] as Microsoft.Office.Interop.Excel.Range).Value = Convert.ToString(rdr["ProcessStepID"]) + "-" + Convert.ToString(rdr["ItemDescription"]);
                        Alive = false;
                    }
                    else
                    {
                        // A repeat row marks the current group as longer than one row, which is
                        // what triggers its merge when the next function begins.
                        Alive = true;
                    }
                    // One sheet row per result row, whether or not anything is written in it.
                    Row_Action++;
                }
                rdr.Close();

                // The file goes to the current user's desktop. An existing file is deleted
                // first, so SaveAs does not stop on an overwrite prompt.
                string temp = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "temp.xlsx");
                if (System.IO.File.Exists(temp))
                    System.IO.File.Delete(temp);

                // Saved, closed and Excel quit before the file is opened.
                WorkBook.SaveAs(temp, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                WorkBook.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                EXCEL_APP.Quit();
                if (System.IO.File.Exists(temp))
                {
                    System.Diagnostics.Process.Start(temp);
                }
            }
            catch (Exception ex)
            {
                // On failure the workbook is closed unsaved and Excel quit before rethrowing; the
                // finally block closes the SQL connection on every path.
                WorkBook.Close(false, Type.Missing, Type.Missing);
                EXCEL_APP.Quit();
                throw ex;
            }
            finally
            {
                myconn.Close();
            }
        }
        #endregion
    }
}

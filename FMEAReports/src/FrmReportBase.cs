/*
 * Provides the selection bar, the data access and the table layout that each list report builds
 * on. A subclass calls SetSelection and sets columns and widths in its constructor. On load, the
 * FMEA and member combos are filled from the data layer. Show then checks the dates, calls the
 * subclass's ReadRows, and passes the rows to BuildReport for the viewer. ReadRows pulls its data
 * through Read, FailureModes and the text helpers. The index lists and the two dictionaries are
 * filled once and shared by those helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using AccessModule;
using SqlModule;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Export;

namespace FMEAReports
{
    /// <summary>
    /// What the seven list reports share (the siblings of the audit trail and the FMEA listing):
    /// a selection of FMEA, member and date range, a Show button that reads the rows through the
    /// data layer, and a table report in the viewer. Each report names its columns and reads its rows.
    /// </summary>
    public partial class FrmReportBase : Form
    {
        public bool IscloudLogin = false;
        protected AccessDB con;
        protected SqlDBModule sqlcon = new SqlDBModule();

        /// <summary>Ids at the same index as the combo items; index 0 is "(All)".</summary>
        List<int> fmeaIds = new List<int>(), userIds = new List<int>();
        /// <summary>
        /// These map FmeaID to FMEA number and UserID to display name. Their keys are exactly what
        /// "(All)" selects.
        /// </summary>
        protected Dictionary<int, string> fmeaNumbers = new Dictionary<int, string>(), userNames = new Dictionary<int, string>();
        /// <summary>Column headings after "Sr.No.", and all column widths in inches.</summary>
        protected string[] columns;
        /// <summary>
        /// Must hold one entry more than columns, because BuildReport reads widths[c] for every
        /// column including Sr.No.
        /// </summary>
        protected double[] widths;
        /// <summary>
        /// All three selections are on until SetSelection runs. The flags decide Show's date check
        /// and the selection line in the report.
        /// </summary>
        bool byFmea = true, byUser = true, byDates = true;

        public FrmReportBase(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessDB();
            else
                con = new AccessDB(IscloudLogin);
        }

        /// <summary>Which of the selections this report takes; the others are hidden.</summary>
        protected void SetSelection(bool fmea, bool user, bool dates)
        {
            byFmea = fmea;
            byUser = user;
            byDates = dates;
            lblFMEA.Visible = cmbFMEA.Visible = fmea;
            lblUser.Visible = cmbUser.Visible = user;
            lblFrom.Visible = dtpFrom.Visible = lblTo.Visible = dtpTo.Visible = dates;
        }

        /// <summary>
        /// The Database setting is read on every call, so Read and CloseConnection follow its
        /// current value.
        /// </summary>
        protected bool Access { get { return Properties.Settings.Default.Database == "AccessDB"; } }

        /// <summary>The rows of one query, from the data layer the Database setting names.</summary>
        protected DataTable Read(Func<AccessDB, DbDataReader> access, Func<SqlDBModule, DbDataReader> sql)
        {
            DataTable dt = new DataTable();
            // Any Database value other than "AccessDB" or "SqlDB" gives no reader. Read then
            // returns an empty table, and the report ends with "No results found."
            DbDataReader dr = Access ? access(con) : Properties.Settings.Default.Database == "SqlDB" ? sql(sqlcon) : null;
            if (dr != null)
            {
                // The whole result is loaded before the reader closes. This lets the nested loops
                // in FailureModes and the reports run further queries while they walk earlier
                // tables.
                dt.Load(dr);
                dr.Close();
            }
            return dt;
        }

        /// <summary>The report's rows; each starts after the Sr.No. column.</summary>
        protected virtual void ReadRows(List<string[]> rows) { }

        /// <summary>The FMEAs ticked in the combo: one, or all with "(All)".</summary>
        protected IEnumerable<int> SelectedFmeas()
        {
            // Index 0 returns every key of fmeaNumbers. Any other index looks up fmeaIds at that
            // same position; for example, index 3 gives the id of the third FMEA listed after
            // "(All)".
            return cmbFMEA.SelectedIndex > 0 ? new[] { fmeaIds[cmbFMEA.SelectedIndex] } : (IEnumerable<int>)fmeaNumbers.Keys;
        }

        protected IEnumerable<int> SelectedUsers()
        {
            return cmbUser.SelectedIndex > 0 ? new[] { userIds[cmbUser.SelectedIndex] } : (IEnumerable<int>)userNames.Keys;
        }

        /// <summary>
        /// .Date drops the time of day, so both ends of the range are whole days.
        /// </summary>
        protected DateTime FromDate { get { return dtpFrom.Value.Date; } }
        protected DateTime ToDate { get { return dtpTo.Value.Date; } }

        /// <summary>The failure modes of an FMEA, item by item down the tree, in display order.</summary>
        protected List<DataRow> FailureModes(int fmeaId)
        {
            List<DataRow> modes = new List<DataRow>();
            // Walks item, then function, then requirement, then failure mode, with one query per
            // parent. For example, 4 items with 3 functions each cost 1 + 4 + 12 queries, plus one
            // per requirement found.
            foreach (DataRow item in Read(c => c.readItemDetails(fmeaId), s => s.readItemDetails(fmeaId)).Rows)
            {
                int itemId = Convert.ToInt32(item["ItemID"]);
                foreach (DataRow func in Read(c => c.readFuncDetails(itemId), s => s.readFuncDetails(itemId)).Rows)
                {
                    int funcId = Convert.ToInt32(func["FunctionID"]);
                    foreach (DataRow req in Read(c => c.readReqDetails(funcId), s => s.readReqDetails(funcId)).Rows)
                    {
                        int reqId = Convert.ToInt32(req["ReqID"]);
                        modes.AddRange(Read(c => c.readFMDetails(reqId), s => s.readFMDetails(reqId)).Select());
                    }
                }
            }
            return modes;
        }

        /// <summary>A stored date as short text; empty for none or the "no date" value (1001/01/01, 1753/01/01).</summary>
        protected static string DateText(object value)
        {
            if (value == null || value == DBNull.Value || value.ToString() == "")
                return "";
            DateTime d = Convert.ToDateTime(value);
            // Any year before 1800 counts as no date. Other dates use the current culture's short
            // format.
            return d.Year < 1800 ? "" : d.ToShortDateString();
        }

        /// <summary>A number column's text as a number for sorting; 0 when empty.</summary>
        protected static int Number(string text)
        {
            int n;
            // Blank or non-numeric text becomes 0, so in the descending sorts it lands after every
            // positive value.
            return int.TryParse(text, out n) ? n : 0;
        }

        protected string UserName(object userId)
        {
            string name;
            // An id that is not among the loaded members gives empty text rather than an
            // exception.
            return userNames.TryGetValue(Convert.ToInt32(userId), out name) ? name : "";
        }

        /// <summary>A text column, single quotes put back (they are stored as "__").</summary>
        protected static string Field(DataRow row, string column)
        {
            // Every "__" in the value is replaced; for example, "can__t" becomes "can't".
            return row[column].ToString().Replace("__", "'");
        }

        private void FrmReportBase_Load(object sender, EventArgs e)
        {
            cmbFMEA.Items.Add("(All)");
            // The placeholder id 0 keeps fmeaIds aligned with the combo items, so SelectedIndex
            // indexes straight into the list.
            fmeaIds.Add(0);
            foreach (DataRow r in Read(c => c.searchFMEA(), s => s.searchFMEA()).Rows)
            {
                int id = Convert.ToInt32(r["FmeaID"]);
                fmeaIds.Add(id);
                fmeaNumbers[id] = r["FmeaNo"].ToString();
                cmbFMEA.Items.Add(r["FmeaNo"].ToString() + " - " + Field(r, "FmeaDescription"));
            }
            cmbUser.Items.Add("(All)");
            userIds.Add(0);
            foreach (DataRow r in Read(c => c.readUserDetails(), s => s.readUserDetails()).Rows)
            {
                int id = Convert.ToInt32(r["UserID"]);
                userIds.Add(id);
                userNames[id] = Field(r, "DisplayName");
                cmbUser.Items.Add(userNames[id]);
            }
            // Both lists are read before the connection is closed.
            CloseConnection();
            // Selecting "(All)" only after both lists are filled starts with the widest selection.
            // Nothing is read until Show.
            cmbFMEA.SelectedIndex = 0;
            cmbUser.SelectedIndex = 0;
        }

        void CloseConnection()
        {
            if (Access)
                con.CloseConnection();
            else if (Properties.Settings.Default.Database == "SqlDB")
                sqlcon.CloseConnection();
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            // Only reports that take dates check the range, and equal dates pass.
            if (byDates && ToDate < FromDate)
            {
                MessageBox.Show("'To Date' should be later than 'From Date'.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            List<string[]> rows = new List<string[]>();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ReadRows(rows);
                // The connection is closed only when ReadRows returns normally.
                CloseConnection();
            }
            catch (Exception ex)
            {
                // On failure the message appears, and whatever report or message was showing stays
                // as it was.
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Cursor = Cursors.Default;
            if (rows.Count == 0)
            {
                lblMessage.Text = "No results found.";
                lblMessage.Visible = true;
                stiViewerControl.Visible = false;
                return;
            }
            lblMessage.Visible = false;
            stiViewerControl.Visible = true;
            // A new report is built on every Show, so nothing from an earlier selection carries
            // over.
            StiReport report = BuildReport(rows);
            report.ViewerControl = stiViewerControl;
            report.Show(false);
            stiViewerControl.Focus();
        }

        /// <summary>Licensee, title, date and selection above a table with one header row.</summary>
        public StiReport BuildReport(List<string[]> rows)
        {
            StiReport report = new StiReport();
            report.ReportName = Text;
            StiPage page = report.Pages[0];
            // This band, 0.8 inch high, holds the header texts, and the table starts just below it
            // at 0.9.
            StiDataBand band = new StiDataBand(new RectangleD(0, 0, page.Width, 0.8));
            band.Name = "DataBand";
            page.Components.Add(band);
            // Each text box is 5 inches wide. The licensee and title are centred in the box from
            // 1.5 to 6.5, and the date is right-aligned in the box from 4.5 to 9.5.
            AddText(band, Properties.Settings.Default.licensename, 1.5, 0, 10, FontStyle.Bold, StiTextHorAlignment.Center);
            AddText(band, Text, 1.5, 0.25, 9, FontStyle.Bold, StiTextHorAlignment.Center);
            AddText(band, "Date : " + DateTime.Now.ToShortDateString(), 4.5, 0, 7, FontStyle.Bold, StiTextHorAlignment.Right);
            string selection = "";
            if (byFmea) selection += "FMEA: " + cmbFMEA.Text + "    ";
            if (byUser) selection += "Member: " + cmbUser.Text + "    ";
            if (byDates) selection += "From " + FromDate.ToShortDateString() + " to " + ToDate.ToShortDateString();
            // Builds text such as "FMEA: (All)    Member: (All)", with the trailing spaces
            // trimmed.
            AddText(band, selection.Trim(), 0, 0.5, 8, FontStyle.Regular, StiTextHorAlignment.Left);

            // The starting height is 0.3 inch per row, header included; for example, 10 rows give
            // 3.3 inches. CanGrow below lets wrapped cells grow taller.
            StiTable table = new StiTable(new RectangleD(0, 0.9, page.Width, 0.3 * (rows.Count + 1)));
            table.Name = "Table1";
            table.ColumnCount = columns.Length + 1;
            table.RowCount = rows.Count + 1;
            table.HeaderRowsCount = 1;
            table.HeaderPrintOnAllPages = true;
            page.Components.Add(table);
            table.CreateCell();
            int index = 0;
            // The loop takes table.Components in order, one cell per column across each row, from
            // the header down. With 6 headings and 2 rows that is 7 × 3 = 21 cells, and index 7 is
            // row 0's Sr.No. cell, "1".
            for (int r = -1; r < rows.Count; r++)
            {
                double left = 0;
                for (int c = 0; c <= columns.Length; c++)
                {
                    StiTableCell cell = (StiTableCell)table.Components[index++];
                    // Row r = -1 is the header. Data row r shows r + 1 as its serial number,
                    // followed by its texts shifted one column to the right.
                    cell.Text.Value = r < 0 ? (c == 0 ? "Sr.No." : columns[c - 1]) : (c == 0 ? (r + 1).ToString() : rows[r][c - 1]);
                    cell.Font = new Font("Verdana", r < 0 ? 8 : 7, r < 0 ? FontStyle.Bold : FontStyle.Regular);
                    cell.HorAlignment = StiTextHorAlignment.Center;
                    cell.VertAlignment = StiVertAlignment.Center;
                    cell.WordWrap = true;
                    cell.CanGrow = true;
                    cell.Width = widths[c];
                    // left adds up the widths so that each column starts where the one before it
                    // ends.
                    cell.Left = left;
                    left += widths[c];
                    if (r < 0)
                        cell.Brush = new StiSolidBrush(Color.LightGray);
                }
            }

            // As in the other reports: the viewer offers only the PDF and HTML exports.
            StiConfig.Load();
            // Only the PDF and HTML export services stay enabled. StiConfig.Save writes these
            // flags back to the Stimulsoft configuration, not just to this report.
            foreach (StiService service in StiConfig.Services.GetServices(typeof(StiExportService)))
                service.ServiceEnabled = service is StiPdfExportService || service is StiHtmlExportService;
            StiConfig.Save();
            return report;
        }

        static void AddText(StiContainer band, string text, double left, double top, float size, FontStyle style, StiTextHorAlignment align)
        {
            StiText t = new StiText(new RectangleD(left, top, 5, 0.2));
            t.Text = text;
            t.Font = new Font("Verdana", size, style);
            t.HorAlignment = align;
            band.Components.Add(t);
        }

        /// <summary>Without a licensee (demo) only PDF and HTML are exported, as in the other reports.</summary>
        private void stiViewerControl_ProcessExport(object sender, EventArgs e)
        {
            StiExportService service = sender as StiExportService;
            // An empty licensename means demo mode. Other formats then show a message and nothing
            // is exported.
            if (Properties.Settings.Default.licensename == string.Empty
                && !(service is StiPdfExportService || service is StiHtmlExportService))
                MessageBox.Show("Demo Version:\nExport to " + service.ExportFormat.ToString() + " not supported in demo mode", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                service.Export(stiViewerControl.Report);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

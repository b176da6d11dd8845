/*
 * Tests that drive the reports program's forms against rows written through the data layer. The
 * static helpers write FMEAs, users, audit-trail visits and a full worksheet. Each test then opens
 * a form, fills pickers, combos and grid ticks by control name, presses a button and reads the
 * report text back from the viewer inside the form. Licensee and Data change the reports program's
 * settings by reflection, and tests that change them restore them. The class shares the "data
 * layer" collection with the other test classes, so its tests never run alongside theirs on the
 * same database.
 */
extern alias reports;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AccessModule;
using Stimulsoft.Report.Export;
using Xunit;
using R = reports::FMEAReports;

namespace FMEA.Tests
{
    /// <summary>
    /// The reports program (FMEAReports.exe) on rows written through the data layer: each report is
    /// shown through its form and read back from its viewer.
    /// </summary>
    [Collection("data layer")]
    public class ReportsTests : IClassFixture<FreshDatabase>
    {
        /// <summary>
        /// One AccessDB shared by every helper and by the worksheet fixture. Each test closes its
        /// connection once its writes are done and before it opens a form.
        /// </summary>
        static readonly AccessDB db = new AccessDB();
        /// <summary>
        /// Taken once when the class loads, so every relative date is counted from the same day
        /// even if a run crosses midnight. This covers the worksheet's action dates, ReportForms'
        /// expected rows and ReportForm's range.
        /// </summary>
        static readonly DateTime today = DateTime.Today;

        /// <summary>
        /// Writes a header with description "Pump " plus the number and with both dates set to
        /// date, then returns the id the data layer reports as newest. The reports print that
        /// description, for example "Pump R-A1", so the tests match rows by it.
        /// </summary>
        static int Fmea(string no, string status, DateTime date)
        {
            db.insertHeaderDetails(no, "Pump " + no, "Design FMEA", "Cooling", date, date, "Team", "A. Writer", "MY25", status).ExecuteNonQuery();
            return db.readNewFmeaID();
        }

        /// <summary>
        /// Adds a user, then scans every user for the login to find its id. If the login is absent
        /// the result stays 0, and if the login appears twice the last row read wins.
        /// </summary>
        static int User(string login, string name)
        {
            db.insertNewUser(name, "", "", "", login, "pw", name, "User").ExecuteNonQuery();
            var dr = db.readUserDetails();
            int id = 0;
            while (dr.Read()) if (dr["Login"].ToString() == login) id = Convert.ToInt32(dr["UserID"]);
            // The reader is closed before returning, so it is not still open when the next write
            // on the shared connection runs.
            dr.Close();
            return id;
        }

        /// <summary>
        /// Records one audit-trail row for a user and an FMEA. The tests below show the action code
        /// as a word in the reports: 0 prints as Login, 1 as View and 2 as Edit.
        /// </summary>
        static void Visit(int user, int fmea, DateTime when, int action)
        {
            // The time is passed as DateTime.ToString() in the current culture, which keeps
            // seconds; the tests compare only date and short time.
            db.insertAuditTrailDetails(user, fmea, when.ToString(), action).ExecuteNonQuery();
        }

        /// <summary>One released FMEA with a failure mode, an effect, two causes and three actions, and one FMEA not released.</summary>
        static readonly Lazy<int> worksheet = new Lazy<int>(() =>
        {
            // Runs once, on the first read of worksheet.Value, so every test that reads it shares
            // one set of rows however many of them run. The value is the released FMEA's id.
            int u = User("ow1", "Otto Wirt");
            int f = Fmea("R-A1", "Released", today.AddDays(-1));
            // Created on the same day as R-A1 but not released; the listing and the report forms
            // must leave it out.
            Fmea("R-A2", "Not Released", today.AddDays(-1));
            // Each insert reads back the newest id of the level above, so item, function,
            // requirement and failure mode must be written in exactly this order.
            db.insertNewItem(f, "Impeller", 1, "10").ExecuteNonQuery();
            db.insertNewFunc(db.readNewItemID(), "Move coolant", 1).ExecuteNonQuery();
            db.insertNewReq(db.readNewFuncID(), "20 l/min", 1).ExecuteNonQuery();
            // The failure mode's class is Critical, which the listing and the failure-mode report
            // print after the severity.
            db.insertNewFM(db.readNewReqID(), "No flow", 1, "Critical").ExecuteNonQuery();
            int fm = db.readNewFMID();
            // The single effect has severity 8; the report rows repeat that 8 for both causes.
            db.insertNewEffect(fm, "Engine overheats", 8, 1).ExecuteNonQuery();
            // RPN 96 is the severity 8 times occurrence 4 times detection 3 (8×4×3). The second
            // cause's 80 is 8×2×5.
            db.insertNewCause(fm, "Blocked inlet", "Screen", 4, "Flow test", 3, 96, 1).ExecuteNonQuery();
            // Only the first cause's id is kept: all three actions hang from it, and the second
            // cause has none.
            int cause = db.readNewCauseID(fm);
            db.insertNewCause(fm, "Worn bearing", "Grease", 2, "Noise check", 5, 80, 2).ExecuteNonQuery();
            // This year-1001 date is written as the completion date of actions that are still
            // open.
            string none = new DateTime(1001, 1, 1).ToShortDateString();
            // Open action whose target was ten days ago, so the overdue report lists it as 10 days
            // late.
            db.insertNewAction(cause, f, fm, "Add filter", u, today.AddDays(-10).ToShortDateString(), "", none, 8, 4, 3, 96, 1, 1).ExecuteNonQuery();
            // Open action due in thirty days: it is due within the report range but not yet
            // overdue.
            db.insertNewAction(cause, f, fm, "Fit sensor", u, today.AddDays(30).ToShortDateString(), "", none, 8, 4, 3, 96, 1, 2).ExecuteNonQuery();
            // Closed action with a result and a completion date five days ago. Its revised
            // occurrence 2 gives RPN 48 (8×2×3), and the flag before its order is 0 where the open
            // actions have 1.
            db.insertNewAction(cause, f, fm, "Change seal", u, today.AddDays(-20).ToShortDateString(), "Seal changed", today.AddDays(-5).ToShortDateString(), 8, 2, 3, 48, 0, 3).ExecuteNonQuery();
            // The connection is closed before any form is opened on these rows.
            db.CloseConnection();
            return f;
        });

        /// <summary>
        /// Searches the whole control tree of the form by name and takes the first hit. A missing
        /// name throws IndexOutOfRangeException and a control of the wrong type throws
        /// InvalidCastException, and either one fails the test.
        /// </summary>
        static T Find<T>(Control form, string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }

        /// <summary>The report text in a viewer (the stand-in keeps it in a read-only box).</summary>
        static string Shown(Form form, string viewer) { return Find<Control>(form, viewer).Controls[0].Text; }

        /// <summary>
        /// Clicks the named button with PerformClick. The tests compare the list this returns with
        /// the message texts they expect from that click, and with an empty list where no message
        /// may appear.
        /// </summary>
        static List<string> Press(Form form, string button) { return Ui.Run(() => Find<Button>(form, button).PerformClick()); }

        /// <summary>
        /// Shows the form and pumps the message queue once, so its Load handlers have filled the
        /// combos and grids before the test touches them.
        /// </summary>
        static T Open<T>(T form, int tab = 0) where T : Form
        {
            form.Show();
            Application.DoEvents();
            // Only the audit-trail form is tabbed. The tests use tab 0 for visit history, 1 for
            // member login, 2 for unvisited FMEAs and 3 for inactive logins, and they pump
            // messages again so the chosen tab's controls are laid out.
            if (form is R.FrmAudittrail)
            {
                Find<TabControl>(form, "tcAuditTrail").SelectedIndex = tab;
                Application.DoEvents();
            }
            return form;
        }

        /// <summary>
        /// Ticks column 0 of every row whose column 1 equals the text exactly; several equal rows
        /// would all be ticked. A null value in column 1 would throw.
        /// </summary>
        static void Tick(Form form, string grid, string column1)
        {
            foreach (DataGridViewRow row in Find<DataGridView>(form, grid).Rows)
                if (row.Cells[1].Value.ToString() == column1) row.Cells[0].Value = 1;
        }

        /// <summary>
        /// Sets both pickers. The forms refuse a to date earlier than the from date before they run
        /// any query, as DateRangesMustRunForwardAndAMemberWithoutActionsFindsNothing checks.
        /// </summary>
        static void Dates(Form form, string from, string to, DateTime a, DateTime b)
        {
            Find<DateTimePicker>(form, from).Value = a;
            Find<DateTimePicker>(form, to).Value = b;
        }

        /// <summary>
        /// Joins cells with " | ", the column separator of the viewer text. For example, Row(1,
        /// "R-A1", 96) gives "1 | R-A1 | 96".
        /// </summary>
        static string Row(params object[] cells) { return string.Join(" | ", cells); }

        /// <summary>Sets the reports program's licensee setting (empty: demo) and returns the value it had.</summary>
        static string Licensee(string value)
        {
            // The Settings class is internal to the reports assembly, so it is reached by
            // reflection through its static Default instance. The new value lasts in memory for
            // the rest of the run.
            object settings = typeof(R.frmLogin).Assembly.GetType("FMEAReports.Properties.Settings").GetProperty("Default").GetValue(null);
            var property = settings.GetType().GetProperty("licensename");
            // The old value is returned so a test can reset the setting and, in the same call,
            // check what the program had stored.
            string old = (string)property.GetValue(settings);
            property.SetValue(settings, value);
            return old;
        }

        [Fact]
        public void StartedWithArgumentsItListsTheReportsAndOpensOne()
        {
            // With a login, a password and a licensee passed in, the MDI form logs itself in and
            // opens the home page as its only child.
            var mdi = Open(new R.MDIFMEAReports("SYMPHONY", "symphony", "Acme~Tools", false));
            var home = (R.frmHomePage)mdi.MdiChildren.Single();
            // Nine reports are listed, and row 8 is the last one, Failure Mode Priority.
            Assert.Equal(9, home.dgvreport.Rows.Count);
            Assert.Equal("Failure Mode Priority", home.dgvreport.Rows[8].Cells[0].Value);
            // Row 1 opens the FMEA listing. The listing is closed at once, because later lookups
            // with Single would fail on a second open form.
            home.dgvreport.CurrentCell = home.dgvreport.Rows[1].Cells[0];
            Press(home, "btn_open");
            Ui.OpenForms().OfType<R.FrmFMEAListing>().Single().Close();
            mdi.Close();
            // Resetting to empty puts the program back into demo mode for later tests. The
            // returned value shows that the "~" in the licensee argument was stored as a space.
            Assert.Equal("Acme Tools", Licensee(""));

            // A wrong password: the message comes up while the form is being shown, and the form
            // ends up hidden.
            var refused = new R.MDIFMEAReports("symphony", "wrong", "", false);
            Assert.Equal(new[] { "Invalid user name or password." }, Ui.Run(() => { refused.Show(); Application.DoEvents(); }));
            Assert.False(refused.Visible);
        }

        [Fact]
        public void StartedAloneItsLoginChecksThePassword()
        {
            var login = Open(new R.frmLogin(false));
            Find<TextBox>(login, "txtUserName").Text = "symphony";
            Find<TextBox>(login, "txtPassword").Text = "nope";
            // A wrong password gives exactly one message and leaves the login form open for
            // another try.
            Assert.Equal(new[] { "Invalid user name or password." }, Press(login, "btn_login"));
            Find<TextBox>(login, "txtPassword").Text = "symphony";
            // The right password hides the login and opens the MDI form. The MDI form is closed
            // here so later tests find only their own.
            Press(login, "btn_login");
            Assert.False(login.Visible);
            Ui.OpenForms().OfType<R.MDIFMEAReports>().Single().Close();
        }

        [Fact]
        public void VisitHistoryShowsTheTickedFmeaWithinTheDates()
        {
            int u = User("vh1", "Vera Holm");
            int f = Fmea("R-VH1", "Released", new DateTime(2024, 1, 2));
            // The last visit is at 23:00 on the to date. A to date that compared full times at
            // midnight would drop it, so the row proves the range runs to the end of that day.
            DateTime first = new DateTime(2024, 3, 5, 10, 0, 0), last = new DateTime(2024, 3, 31, 23, 0, 0);
            Visit(u, f, first, 1);
            Visit(u, f, last, 2);
            // On 1 April, one day after the range, so it must not appear as row 3.
            Visit(u, f, new DateTime(2024, 4, 1, 8, 0, 0), 1);
            db.CloseConnection();
            var form = Open(new R.FrmAudittrail(false));
            Dates(form, "dtpATFmeaVisitHistoryDateFrom", "dtpATFmeaVisitHistoryDateTo", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            // With no FMEA ticked the form refuses to show a report before running any query.
            Assert.Equal(new[] { "Please select at least one FMEA." }, Press(form, "btn_AtFMEAVisitHistoryShow"));
            Tick(form, "dgvATFmeaVisitHistorySelectFMEA", "R-VH1");
            // A search keeps the ticked FMEA in the list.
            Find<TextBox>(form, "txtATFmeaVisitHistorySearch").Text = "no such FMEA";
            Press(form, "btnATFmeaVisitHistorySearch");
            Assert.Equal("R-VH1", Find<DataGridView>(form, "dgvATFmeaVisitHistorySelectFMEA").Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);

            // The ticked FMEA is still ticked after the search, so the report covers it.
            Press(form, "btn_AtFMEAVisitHistoryShow");
            string text = Shown(form, "stiViewerControl1");
            Assert.Contains("FMEA No: R-VH1    FMEA Desc : Pump R-VH1", text);
            Assert.Contains(Row(1, first.ToShortDateString(), first.ToShortTimeString(), "View", "Vera Holm"), text);
            Assert.Contains(Row(2, last.ToShortDateString(), last.ToShortTimeString(), "Edit", "Vera Holm"), text);
            // The rows are numbered from 1 in time order. A third row, the April visit, would read
            // "| 3 |".
            Assert.DoesNotContain("| 3 |", text);
            form.Close();
        }

        [Fact]
        public void MemberLoginHistoryListsTheTickedMemberAndExportsFromItsOwnViewer()
        {
            int u = User("ml1", "Mark Lund");
            int f = Fmea("R-ML1", "Released", new DateTime(2024, 1, 2));
            DateTime login = new DateTime(2024, 4, 5, 9, 15, 0);
            // Action 0 is printed as Login in this report.
            Visit(u, f, login, 0);
            Visit(u, f, login.AddDays(1), 2);
            // The June visit falls outside April, so only rows 1 and 2 may appear.
            Visit(u, f, new DateTime(2024, 6, 1), 1);
            db.CloseConnection();
            var form = Open(new R.FrmAudittrail(false), 1);
            Tick(form, "dgvATMemberLoginSelectUser", "ml1");
            Dates(form, "dtpATMemberLoginDateFrom", "dtpATMemberLoginDateTo", new DateTime(2024, 4, 1), new DateTime(2024, 4, 30));
            Press(form, "btn_AtMembersLoginShow");
            string text = Shown(form, "stiViewerControl2");
            Assert.Contains("Member Name: Mark Lund    Login : ml1", text);
            Assert.Contains(Row(1, login.ToShortDateString(), login.ToShortTimeString(), "R-ML1", "Pump R-ML1", "Login"), text);
            Assert.Contains(Row(2, login.AddDays(1).ToShortDateString(), login.ToShortTimeString(), "R-ML1", "Pump R-ML1", "Edit"), text);
            Assert.DoesNotContain("| 3 |", text);

            // The demo (no licensee) exports only PDF and HTML; the PDF is of this viewer's report.
            Assert.Equal(new[] { "Demo Version:\nExport to Csv not supported in demo mode" }, Ui.Run(() => Export(form, new StiCsvExportService())));
            // A unique temporary path, so no earlier run's file can be read by mistake.
            string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            // CSV is refused in demo mode with one message. PDF goes through a save dialog that
            // must propose the report's title as the file name, and SaveAs then sends the file to
            // the temporary path.
            SaveAs("Audit Trail Report - Member Login History.pdf", pdf, () => Export(form, new StiPdfExportService()));
            // PDF writes page text as string literals in parentheses, so the header line is
            // searched for with its opening parenthesis.
            Assert.Contains("(Member Name: Mark Lund    Login : ml1", File.ReadAllText(pdf));
            File.Delete(pdf);
            form.Close();
        }

        /// <summary>
        /// Invokes the form's private export handler of the second viewer by reflection, with the
        /// given service as sender, as that viewer's export button would. An exception in the
        /// handler comes back wrapped in a TargetInvocationException.
        /// </summary>
        static void Export(Form form, StiExportService service)
        {
            form.GetType().GetMethod("stiViewerControl2_ProcessExport", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(form, new object[] { service, EventArgs.Empty });
        }

        /// <summary>
        /// Yields the control, then every descendant depth first, so a dialog built of nested
        /// panels can be searched for its combo box and buttons.
        /// </summary>
        static IEnumerable<Control> All(Control c)
        {
            yield return c;
            foreach (Control child in c.Controls)
                foreach (Control d in All(child)) yield return d;
        }

        /// <summary>Runs action, answering the save dialog it opens: the proposed name must be offered, the file goes to path.</summary>
        static void SaveAs(string proposed, string path, Action action)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps ticking while the export's
            // modal save dialog pumps messages.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // ToList takes a snapshot, because closing or saving a dialog changes the list of
                // open forms.
                foreach (Form dialog in Ui.OpenForms().Where(f => f.Text == "Save As").ToList())
                {
                    // A Save As dialog that does not offer the proposed name is closed unanswered.
                    // No PDF is then written, and the test fails when it reads the file.
                    ComboBox name = All(dialog).OfType<ComboBox>().FirstOrDefault(b => b.Text == proposed);
                    if (name == null) { dialog.Close(); continue; }
                    name.Text = path;
                    // After Save the dialog closes, so later ticks no longer find it among the
                    // open forms.
                    All(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }
            };
            timer.Start();
            // The timer is disposed in finally, so no tick outlives the action, even when the
            // action throws.
            try { action(); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void UnvisitedFmeasAreThoseLastVisitedBeforeTheDate()
        {
            int u = User("uv1", "Una Vik");
            // Both FMEAs are visited on 1 June 2019. Only R-UV2 is visited again, in March 2020,
            // after the chosen date.
            int old = Fmea("R-UV1", "Released", new DateTime(2019, 1, 2)), later = Fmea("R-UV2", "Released", new DateTime(2019, 1, 2));
            DateTime seen = new DateTime(2019, 6, 1, 8, 0, 0);
            Visit(u, old, seen, 1);
            Visit(u, later, seen, 1);
            Visit(u, later, new DateTime(2020, 3, 1), 2);
            db.CloseConnection();
            var form = Open(new R.FrmAudittrail(false), 2);
            // The cut-off is 31 December 2019. R-UV1's last visit lies before it, so R-UV1 is
            // listed. R-UV2's last visit lies after it, so R-UV2 is left out, even though it also
            // has a visit before the date.
            Find<DateTimePicker>(form, "dtpATUnvisitedFMEAsDate").Value = new DateTime(2019, 12, 31);
            Press(form, "btn_AtUnvisitedFMEAShow");
            string text = Shown(form, "stiViewerControl3");
            // The row shows the FMEA type as Design, and the time of the last visit.
            Assert.Contains(Row("R-UV1", "Pump R-UV1", "Cooling", "Design", "Team", seen.ToShortDateString(), seen.ToShortTimeString()), text);
            Assert.DoesNotContain("R-UV2", text);
            form.Close();
        }

        [Fact]
        public void InactiveLoginsShowTheLastAccessOrNone()
        {
            // Three members: in1 was last seen in 2019, in2 never visits anything, and in3 is seen
            // in 2024.
            int idle = User("in1", "Ida Nord"), busy = User("in3", "Ian Busy");
            User("in2", "Ivo Never");
            int f = Fmea("R-IN1", "Released", new DateTime(2019, 1, 2));
            DateTime seen = new DateTime(2019, 6, 1, 8, 0, 0);
            Visit(idle, f, seen, 1);
            Visit(busy, f, new DateTime(2024, 6, 1), 1);
            db.CloseConnection();
            var form = Open(new R.FrmAudittrail(false), 3);
            // With the cut-off 31 December 2019, in1 is listed with its last access, in2 is listed
            // with Not Accessed in every column, and in3, active after the date, is left out.
            Find<DateTimePicker>(form, "dtpATInactiveLogins").Value = new DateTime(2019, 12, 31);
            Press(form, "btn_AtInactiveLoginsShow");
            string text = Shown(form, "stiViewerControl4");
            Assert.Contains(Row("in1", "Ida Nord", seen.ToShortDateString(), seen.ToShortTimeString(), "Pump R-IN1"), text);
            Assert.Contains(Row("in2", "Ivo Never", "Not Accessed", "Not Accessed", "Not Accessed"), text);
            Assert.DoesNotContain("in3", text);
            form.Close();
        }

        [Fact]
        public void ListingOffersOnlyReleasedFmeasAndShowsTheWholeWorksheet()
        {
            // Makes sure the worksheet rows exist; the id itself is not needed here.
            int unused = worksheet.Value;
            var form = Open(new R.FrmFMEAListing(false));
            var combo = Find<ComboBox>(form, "cmbFMEAListingSelectFMEA");
            List<string> offered = combo.Items.Cast<object>().Select(o => o.ToString()).ToList();
            Assert.DoesNotContain("R-A2", offered);
            // Choosing the FMEA is enough to show the report; no button is pressed.
            combo.SelectedIndex = offered.IndexOf("R-A1");
            string text = Shown(form, "stiViewerControl");
            Assert.Contains("FMEA Number :  R-A1", text);
            Assert.Contains(Row("Impeller", "Move coolant", "20 l/min", "No flow", "Engine overheats"), text);
            // The first cause's row carries the effect's severity 8, the Critical class, the
            // cause's ratings 4 and 3 with RPN 96, and then its first action, with the owner name
            // and the target date joined by two spaces.
            Assert.Contains(Row(8, "Critical", "Blocked inlet", "Screen", 4, "Flow test", 3, 96, "Add filter", "Otto Wirt  " + today.AddDays(-10).ToShortDateString()), text);
            Assert.Contains(Row("Change seal", "Otto Wirt  " + today.AddDays(-20).ToShortDateString(), "Seal changed  " + today.AddDays(-5).ToShortDateString()), text);
            // The second cause has no action but still gets its own row with its ratings and RPN
            // 80.
            Assert.Contains(Row("Worn bearing", "Grease", 2, "Noise check", 5, 80), text);
            form.Close();
        }

        /// <summary>
        /// Each case gives a report form's type name, the text that must appear (rows joined by
        /// "\n") and a text that must not appear, all taken from the worksheet. For example, the
        /// overdue case lists Add filter as 10 days late and must leave out Fit sensor, which is
        /// due in thirty days.
        /// </summary>
        public static IEnumerable<object[]> ReportForms()
        {
            Func<int, string> day = n => today.AddDays(n).ToShortDateString();
            // The RPN report lists both causes, with 96 before 80, and prints no action text.
            yield return new object[] { "FrmRPNSeverityPriority", Row(1, "R-A1", "No flow", "Blocked inlet", 8, 96) + "\n" + Row(2, "R-A1", "No flow", "Worn bearing", 8, 80), "Add filter" };
            yield return new object[] { "FrmActionOverdue", Row(1, "R-A1", "Add filter", "Otto Wirt", day(-10), 10), "Fit sensor" };
            yield return new object[] { "FrmOpenActiondetails", Row(1, "R-A1", "No flow", "Blocked inlet", "Add filter", "Otto Wirt", day(-10)) + "\n" + Row(2, "R-A1", "No flow", "Blocked inlet", "Fit sensor", "Otto Wirt", day(30)), "Change seal" };
            // Only the closed action is listed, with its revised RPN 48.
            yield return new object[] { "FrmActionClosed", Row(1, "R-A1", "Change seal", "Seal changed", "Otto Wirt", day(-5), 48), "Add filter" };
            yield return new object[] { "FrmActionDue", Row("R-A1", "Fit sensor", "Otto Wirt", day(30)), "Change seal" };
            // R-A2, created on the same day, must not appear.
            yield return new object[] { "FrmFMEACreated", Row("R-A1", "Pump R-A1", "Cooling", "Design", day(-1), "A. Writer"), "R-A2" };
            yield return new object[] { "FrmFailureModeReport", Row(1, "R-A1", "No flow", "Critical", 8, "Engine overheats", 96), "Worn bearing" };
        }

        /// <summary>
        /// Creates a report form from its type name by reflection, with argument false. It selects
        /// R-A1 and sets a range from 30 days back to 60 days ahead, which covers the action dates
        /// at −20, −10 and +30 days and the creation date at −1.
        /// </summary>
        static Form ReportForm(string name)
        {
            int unused = worksheet.Value;
            var form = Open((Form)Activator.CreateInstance(typeof(R.FrmReportBase).Assembly.GetType("FMEAReports." + name), new object[] { false }));
            var fmeas = Find<ComboBox>(form, "cmbFMEA");
            // FMEAs are listed as the number followed by a space and more text, so the match is on
            // "R-A1 ". If no entry matches, the index is −1 and the combo is left without a
            // selection.
            fmeas.SelectedIndex = fmeas.Items.Cast<object>().ToList().FindIndex(o => o.ToString().StartsWith("R-A1 "));
            Dates(form, "dtpFrom", "dtpTo", today.AddDays(-30), today.AddDays(60));
            return form;
        }

        [Theory]
        [MemberData(nameof(ReportForms))]
        public void ReportFormShowsTheRowsOfTheSelection(string name, string shown, string left)
        {
            var form = ReportForm(name);
            Press(form, "btnShow");
            string text = Shown(form, "stiViewerControl");
            Assert.Contains(shown, text);
            Assert.DoesNotContain(left, text);
            form.Close();
        }

        [Fact]
        public void DateRangesMustRunForwardAndAMemberWithoutActionsFindsNothing()
        {
            var due = ReportForm("FrmActionDue");
            // The to date is one day before the from date, so the form refuses with a message
            // before any query.
            Dates(due, "dtpFrom", "dtpTo", today, today.AddDays(-1));
            Assert.Equal(new[] { "'To Date' should be later than 'From Date'." }, Press(due, "btnShow"));
            Dates(due, "dtpFrom", "dtpTo", today.AddDays(-30), today.AddDays(60));
            // The administrator owns no action, so the form shows "No results found." in its label
            // and hides the viewer.
            Find<ComboBox>(due, "cmbUser").SelectedItem = "Administrator";
            Press(due, "btnShow");
            Assert.Equal("No results found.", Find<Label>(due, "lblMessage").Text);
            Assert.False(Find<Control>(due, "stiViewerControl").Visible);
            due.Close();

            // The audit-trail form checks the same rule with its own wording.
            var audit = Open(new R.FrmAudittrail(false));
            Dates(audit, "dtpATFmeaVisitHistoryDateFrom", "dtpATFmeaVisitHistoryDateTo", today, today.AddDays(-1));
            Assert.Equal(new[] { "'To Date' should be greated than 'From Date'." }, Press(audit, "btn_AtFMEAVisitHistoryShow"));
            audit.Close();
        }

        /// <summary>Sets the reports program's Database setting and returns the data layer of it.</summary>
        static dynamic Data(string database)
        {
            // The Database setting chooses the data layer the reports program reads. The matching
            // module is returned so the test's rows land in the same database.
            object settings = typeof(R.frmLogin).Assembly.GetType("FMEAReports.Properties.Settings").GetProperty("Default").GetValue(null);
            settings.GetType().GetProperty("Database").SetValue(settings, database);
            return database == "SqlDB" ? (object)new SqlModule.SqlDBModule() : new AccessDB();
        }

        /// <summary>
        /// Adds a member on either data layer and returns its id. Single throws if the login is
        /// missing or appears twice, so each test uses logins of its own.
        /// </summary>
        static int Member(dynamic data, string login, string name)
        {
            data.insertNewUser(name, "", "", "", login, "pw", name, "User").ExecuteNonQuery();
            // DataTable.Load reads the reader to its end, so no loop over the reader is needed
            // here.
            var users = new System.Data.DataTable();
            users.Load(data.readUserDetails());
            return users.Rows.Cast<System.Data.DataRow>().Where(r => r["Login"].ToString() == login).Select(r => Convert.ToInt32(r["UserID"])).Single();
        }

        static int Fmea(dynamic data, string no)
        {
            data.insertHeaderDetails(no, "Pump " + no, "Design FMEA", "Cooling", today, today, "Team", "A. Writer", "MY25", "Released").ExecuteNonQuery();
            return data.readNewFmeaID();
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void InactiveLoginsLeaveOutMembersSeenAfterTheDate(string database)
        {
            // The Database setting is shared by the rest of the run, so the finally block always
            // puts it back to AccessDB.
            dynamic data = Data(database);
            try
            {
                // The first letter of the database name, A or S, is added to every number and
                // login, so the Access and SQL cases never collide.
                string s = database.Substring(0, 1);
                int f = Fmea(data, "R-IA" + s);
                int idle = Member(data, "ia1" + s, "Ada Idle"), back = Member(data, "ia2" + s, "Kim West"), early = Member(data, "ia3" + s, "Max Early");
                DateTime seen = new DateTime(2022, 11, 20, 8, 0, 0);
                // All three members visit the FMEA at 08:00 on 20 November 2022.
                foreach (int u in new[] { idle, back, early }) data.insertAuditTrailDetails(u, f, seen.ToString(), 1).ExecuteNonQuery();
                // A login in the same second as her last FMEA: she is still listed once.
                data.insertAuditTrailDetails(idle, seen.ToString(), 0).ExecuteNonQuery();
                // ia2 comes back on 10 December, after the cut-off, so ia2 is not inactive.
                data.insertAuditTrailDetails(back, f, new DateTime(2022, 12, 10, 8, 0, 0).ToString(), 1).ExecuteNonQuery();
                // The morning after the picked day, before the picker's time of day.
                data.insertAuditTrailDetails(early, f, new DateTime(2022, 11, 23, 9, 0, 0).ToString(), 1).ExecuteNonQuery();
                data.CloseConnection();
                var form = Open(new R.FrmAudittrail(false), 3);
                // Cut-off at 15:00 on 22 November: ia1, last seen on the 20th, is inactive, while
                // ia2 and ia3 were both seen after the cut-off.
                Find<DateTimePicker>(form, "dtpATInactiveLogins").Value = new DateTime(2022, 11, 22, 15, 0, 0);
                Press(form, "btn_AtInactiveLoginsShow");
                string text = Shown(form, "stiViewerControl4");
                form.Close();
                Assert.Contains(Row("ia1" + s, "Ada Idle", seen.ToShortDateString(), seen.ToShortTimeString(), "Pump R-IA" + s), text);
                // Splitting on the login gives two parts exactly when the login appears once, so
                // the extra login row at the same time must not double ia1's line.
                Assert.Equal(2, text.Split(new[] { "ia1" + s }, StringSplitOptions.None).Length);
                Assert.DoesNotContain("ia2" + s, text);
                Assert.DoesNotContain("ia3" + s, text);
            }
            finally { Data("AccessDB"); }
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void AuditReportsLeaveOutDeletedMembersAndFmeas(string database)
        {
            dynamic data = Data(database);
            try
            {
                string s = database.Substring(0, 1);
                int gone = Fmea(data, "R-DG" + s), kept = Fmea(data, "R-DK" + s);
                int left = Member(data, "dm1" + s, "Dan Gone"), stays = Member(data, "dm2" + s, "Dora Stay");
                DateTime seen = new DateTime(2018, 2, 3, 7, 10, 0), later = new DateTime(2018, 2, 4, 7, 20, 0);
                data.insertAuditTrailDetails(left, gone, seen.ToString(), 1).ExecuteNonQuery();
                data.insertAuditTrailDetails(stays, kept, later.ToString(), 1).ExecuteNonQuery();
                // The first visit's member and FMEA are deleted after the visit was recorded, so
                // its audit row remains but must not show in either report.
                data.deleteSpecificAdminUserDtls(left).ExecuteNonQuery();
                data.deleteFMEA(gone).ExecuteNonQuery();
                data.CloseConnection();
                var form = Open(new R.FrmAudittrail(false), 3);
                Find<DateTimePicker>(form, "dtpATInactiveLogins").Value = new DateTime(2018, 3, 1);
                // No message may come up, even though an audit row points at a deleted member.
                Assert.Empty(Press(form, "btn_AtInactiveLoginsShow"));
                string text = Shown(form, "stiViewerControl4");
                form.Close();
                // dm2 is numbered 1, so the deleted member took no row before it.
                Assert.Contains(Row(1, "dm2" + s, "Dora Stay", later.ToShortDateString(), later.ToShortTimeString(), "Pump R-DK" + s), text);
                // 07:10 is the time of the deleted visit only, so its absence shows that the
                // report left that row out.
                Assert.DoesNotContain(seen.ToShortTimeString(), text);

                form = Open(new R.FrmAudittrail(false), 2);
                Find<DateTimePicker>(form, "dtpATUnvisitedFMEAsDate").Value = new DateTime(2018, 3, 1);
                Press(form, "btn_AtUnvisitedFMEAShow");
                text = Shown(form, "stiViewerControl3");
                form.Close();
                Assert.Contains(Row("R-DK" + s, "Pump R-DK" + s, "Cooling", "Design", "Team", later.ToShortDateString(), later.ToShortTimeString()), text);
                Assert.DoesNotContain(seen.ToShortTimeString(), text);
            }
            finally { Data("AccessDB"); }
        }

        /// <summary>The item of the open context menu with this text.</summary>
        internal static ToolStripItem MenuItem(string text)
        {
            // ToolStripManager keeps every tool strip in a private static list of weak references;
            // the field is read by reflection.
            var strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            // Only visible context menus are searched. Dead references give null targets, which
            // OfType drops. Last takes the latest listed match if several menus show the same
            // text, and throws if none does.
            return strips.Select(w => w.Target).OfType<ContextMenuStrip>().Where(m => m.Visible).SelectMany(m => m.Items.Cast<ToolStripItem>()).Last(i => i.Text == text);
        }

        [Fact]
        public void HomePageContextMenuOpensTheRightClickedReport()
        {
            var mdi = Open(new R.MDIFMEAReports("SYMPHONY", "symphony", "Acme~Tools", false));
            var home = (R.frmHomePage)mdi.MdiChildren.Single();
            // The current cell is row 1, the listing, while the right click is on row 3. The menu
            // must open the clicked report, not the selected one.
            home.dgvreport.CurrentCell = home.dgvreport.Rows[1].Cells[0];
            // The display rectangle of column 0, row 3. Two pixels in from its corner lies inside
            // that cell.
            System.Drawing.Rectangle at = home.dgvreport.GetCellDisplayRectangle(0, 3, false);
            home.GetType().GetMethod("dgvreport_MouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(home, new object[] { home.dgvreport, new MouseEventArgs(MouseButtons.Right, 1, at.X + 2, at.Y + 2, 0) });
            MenuItem("Open").PerformClick();
            // Both possible forms are gathered and closed before the assertion, so a failing check
            // leaves no form open for later tests.
            List<Form> opened = Ui.OpenForms().Where(f => f is R.FrmActionOverdue || f is R.FrmFMEAListing).ToList();
            opened.ForEach(f => f.Close());
            mdi.Close();
            // Puts the program back into demo mode after the licensed start.
            Licensee("");
            Assert.Equal(new[] { "FrmActionOverdue" }, opened.Select(f => f.GetType().Name));
        }

        [Fact]
        public void ListingRepeatsNoEffectOfAnEarlierFailureMode()
        {
            int f = Fmea("R-PE1", "Released", today);
            db.insertNewItem(f, "Gearbox", 1, "10").ExecuteNonQuery();
            db.insertNewFunc(db.readNewItemID(), "Carry torque", 1).ExecuteNonQuery();
            db.insertNewReq(db.readNewFuncID(), "50 Nm", 1).ExecuteNonQuery();
            int req = db.readNewReqID();
            // Two failure modes under one requirement: the first has an effect, the second has
            // none.
            db.insertNewFM(req, "Seal leaks", 1, "").ExecuteNonQuery();
            int rated = db.readNewFMID();
            db.insertNewEffect(rated, "Oil on floor", 7, 1).ExecuteNonQuery();
            db.insertNewCause(rated, "Hard seal", "Spec", 3, "Leak test", 2, 42, 1).ExecuteNonQuery();
            db.insertNewFM(req, "Shaft breaks", 2, "").ExecuteNonQuery();
            int bare = db.readNewFMID();
            // This failure mode has no effect and its causes have RPN 0.
            db.insertNewCause(bare, "Overload", "Limiter", 2, "Torque test", 3, 0, 1).ExecuteNonQuery();
            int cause = db.readNewCauseID(bare);
            db.insertNewCause(bare, "Fatigue", "Life rating", 2, "Life test", 3, 0, 2).ExecuteNonQuery();
            string none = new DateTime(1001, 1, 1).ToShortDateString();
            // Owner 0, and the year-1001 date as both target and completion date.
            db.insertNewAction(cause, f, bare, "Fit limiter", 0, none, "", none, 0, 0, 0, 0, 1, 1).ExecuteNonQuery();
            db.insertNewAction(cause, f, bare, "Add alarm", 0, none, "", none, 0, 0, 0, 0, 1, 2).ExecuteNonQuery();
            db.CloseConnection();
            var form = Open(new R.FrmFMEAListing(false));
            var combo = Find<ComboBox>(form, "cmbFMEAListingSelectFMEA");
            combo.SelectedIndex = combo.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf("R-PE1");
            string text = Shown(form, "stiViewerControl");
            form.Close();
            Assert.Contains("Fatigue", text);
            // Two parts mean "Oil on floor" appears once. The second failure mode, which has no
            // effect, must not print the first one's effect again.
            Assert.Equal(2, text.Split(new[] { "Oil on floor" }, StringSplitOptions.None).Length);
        }
    }
}

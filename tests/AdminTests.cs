/*
 * Drives the admin settings screen through each of its tabs on both data layers, then opens the
 * screens that read what it set and checks that they show it. Each test builds the screen with
 * Admin, which writes the shared application settings (Database, UserID) before the form exists.
 * Handlers run through Click or Run: a timer records the text of each message box, answers it Yes,
 * and passes any other modal dialog to a callback. Rows written to the databases outlast a test,
 * so most tests undo their own changes. xUnit calls Dispose after each test; it closes all open
 * forms, resets the database and pool path, and deletes the temporary folder.
 */
extern alias reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AccessModule;
using FMEAWindows;
using SqlModule;
using Xunit;
using R = reports::FMEAReports;

namespace FMEA.Tests
{
    /// <summary>
    /// The admin screen (frmAdminSettings) on each of its tabs, with AccessDB and SqlDB, and the screens
    /// that read back what it sets: the worksheet's rating picker, the login, the new-FMEA dialog, the
    /// reports and the document viewers of the common data pool.
    /// </summary>
    [Collection("data layer")]
    public class AdminTests : IDisposable
    {
        /// <summary>
        /// The application's Properties.Settings.Default object, fetched once by reflection and
        /// shared by every test. Set writes one of its properties by name, so a misspelled name
        /// fails only at run time, when GetProperty returns null.
        /// </summary>
        static readonly object settings = typeof(frmAdminSettings).Assembly.GetType("FMEAWindows.Properties.Settings").GetProperty("Default").GetValue(null);
        static void Set(string name, object value) { settings.GetType().GetProperty(name).SetValue(settings, value); }
        /// <summary>
        /// Static, so one GUID-named folder serves the whole class. Dispose deletes it after each
        /// test, and NewFolder's CreateDirectory creates it again as a parent when next needed.
        /// </summary>
        static readonly string temp = Path.Combine(Path.GetTempPath(), "fmea-admin-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The open forms are copied to a list before any is disposed, so disposing cannot
            // change the sequence being walked.
            foreach (Form f in Ui.OpenForms().ToList()) f.Dispose();
            Set("Database", "AccessDB");
            // An empty pool path in the ini keeps a pool set by one test from being read by the
            // next.
            frmAdminSettings.ini.IniWriteValue("Info", "datapoolPath", "");
            if (Directory.Exists(temp)) Directory.Delete(temp, true);
        }

        /// <summary>The data layer of the database in use, called by the forms' own method names.</summary>
        static dynamic Data(string db) { return db == "AccessDB" ? (object)new AccessDB() : new SqlDBModule(); }

        /// <summary>The admin screen on one tab, for the administrator (user 1).</summary>
        static frmAdminSettings Admin(string db, int tab)
        {
            // Database and UserID are written before the form is built, so everything it loads
            // comes from that database, as user 1.
            Set("Database", db);
            Set("UserID", 1);
            var f = new frmAdminSettings(false);
            f.Show();
            f.tcAdminSettings.SelectedIndex = tab;
            // DoEvents lets the tab change's events run before the test reads or fills that tab's
            // controls.
            Application.DoEvents();
            return f;
        }

        static T Get<T>(Form f, string name) { return Ui.Field<T>(f, name); }

        /// <summary>
        /// Runs a handler the way a click would: its message boxes are answered Yes and their texts
        /// returned; any other dialog it opens is handed to <paramref name="dialog"/>.
        /// </summary>
        static List<string> Click(object form, string handler, Action<Form> dialog = null)
        {
            // Ui.Click does the invoking; Run supplies the dialog answering.
            return Run(() => Ui.Click(form, handler), dialog);
        }

        static List<string> Run(Action action, Action<Form> dialog = null)
        {
            // Texts are collected in the order the boxes appear, so a confirmation followed by a
            // result gives two entries. If no box appears, the list is empty.
            var said = new List<string>();
            // The timer ticks on the UI thread only while a message loop pumps, which here means
            // inside a modal dialog that the action has opened.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Ui.OpenForms().Where(x => x.Visible && x.Modal).ToList())
                {
                    // Only the program's message box form has a non-public msgbox_text field.
                    // Setting DialogResult on a modal form closes it, and that answers the box
                    // Yes.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) { said.Add((string)text.GetValue(f)); f.DialogResult = DialogResult.Yes; }
                    else if (dialog != null) dialog(f);
                }
            };
            timer.Start();
            // The finally block stops the timer even when the action throws, so it cannot go on
            // answering dialogs in later tests.
            try { action(); }
            finally { timer.Dispose(); }
            return said;
        }

        static void Select(DataGridView grid, Func<DataGridViewRow, bool> row)
        {
            // Making the row's first cell current stands in for a user's click. First throws if no
            // row matches.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(row).Cells[0];
        }

        static List<string> Column(DataGridView grid, string column)
        {
            // Convert.ToString turns a null cell into "", so empty cells compare as empty strings.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToList();
        }

        static string NewFolder(params string[] files)
        {
            // Every folder gets a fresh GUID name under temp, so folders from one test never
            // collide.
            string dir = Path.Combine(temp, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Each file's content is its own name; only whether the file exists matters to the
            // tests.
            foreach (string file in files) File.WriteAllText(Path.Combine(dir, file), file);
            return dir;
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void RatingScaleEditedHereIsWhatTheWorksheetPickerShows(string db)
        {
            var f = Admin(db, 0);
            // Inner tab 1 of the design tabs holds the dgvDesignO grid, which the next line edits.
            Get<TabControl>(f, "tcDesign").SelectedIndex = 1;
            DataGridViewCell cell = Get<DataGridView>(f, "dgvDesignO").Rows[0].Cells["Likelihood_of_FailureDesignO"];
            object old = cell.Value;
            cell.Value = "Ruled out " + db;
            Assert.Equal(new[] { "Data updated successfully." }, Click(f, "btn_updatedesign_Click"));
            // With FmeaID empty, the picker has to show the scale as the admin screen just saved
            // it.
            Set("FmeaID", "");
            var picker = new frmOcc_DetGuidelines(false);
            picker.Show();
            Assert.Equal("Ruled out " + db, Get<DataGridView>(picker, "dgvOccurrence").Rows[0].Cells["Likelihood_of_Failure"].Value);
            // A blank entry is refused with its own message and is not saved.
            cell.Value = "";
            Assert.Equal(new[] { "Details can not be blank" }, Click(f, "btn_updatedesign_Click"));
            // Saving the old value back leaves the scale as it was for later runs.
            cell.Value = old;
            Click(f, "btn_updatedesign_Click");
        }

        static void FillUser(Form f, string login, string email, string display, string confirm = "pw")
        {
            // Pairs of text box name and value. confirm defaults to the password "pw", so passing
            // anything else produces a mismatch.
            string[] fields = { "txtFirstName", "Ann", "txtLastName", "Lee", "txtEmail", email, "txtLogin", login, "txtPassword", "pw", "txtConfirmPassword", confirm, "txtDisplayName", display };
            for (int i = 0; i < fields.Length; i += 2) Get<TextBox>(f, fields[i]).Text = fields[i + 1];
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void NewUserIsSavedFoundEditedAndCanLogIn(string db)
        {
            var f = Admin(db, 1);
            DataGridView users = Get<DataGridView>(f, "dgvUserMgmt");
            Click(f, "btn_newuser_Click");
            FillUser(f, "ann" + db, "ann.lee@", "Ann " + db);
            // "ann.lee@" has no domain after the @, so the email check refuses it before anything
            // is saved.
            Assert.Equal(new[] { "Email ID is not valid" }, Click(f, "btn_saveupdateuser_Click"));
            Get<TextBox>(f, "txtEmail").Text = "ann.lee@example.com";
            Assert.Equal(new[] { "saved successfully" }, Click(f, "btn_saveupdateuser_Click"));
            // The login is typed in upper case and still passes, so the login check ignores case.
            Assert.True(new frmLogin(false).CheckUser("ANN" + db, "pw"));
            // UserID is put back to 1 after each login check, so the admin screen goes on as the
            // administrator.
            Set("UserID", 1);

            // Search by Login for the new user's login; exactly one row should come back.
            Get<ComboBox>(f, "cmbSearchinUser").SelectedItem = "Login";
            Get<TextBox>(f, "txtSearchforUser").Text = "ann" + db;
            Click(f, "btn_search_Click");
            Assert.Equal(new[] { "Lee" }, Column(users, "colLastName"));
            Click(f, "btn_edituser_Click");
            Get<TextBox>(f, "txtLastName").Text = "Lee-Smith";
            Get<TextBox>(f, "txtPassword").Text = "new";
            Assert.Equal(new[] { "Password does not match confirm password." }, Click(f, "btn_saveupdateuser_Click"));
            Assert.True(new frmLogin(false).CheckUser("ANN" + db, "pw"));
            Set("UserID", 1);
            // Both boxes get the same value, so the update passes the confirmation check.
            Get<TextBox>(f, "txtPassword").Text = Get<TextBox>(f, "txtConfirmPassword").Text = "pw";
            Assert.Equal(new[] { "updated Successfully" }, Click(f, "btn_saveupdateuser_Click"));

            // The list shows every user again, each once.
            dynamic data = Data(db);
            // The reader is loaded into a table and the connection is closed before comparing.
            var all = new DataTable();
            all.Load(data.readAdminUserDtls());
            data.CloseConnection();
            // The comparison is ordered and complete: it catches rows left out of the list, rows
            // shown twice, and rows out of the database's order.
            Assert.Equal(all.Rows.Cast<DataRow>().Select(r => r["Login"].ToString()), Column(users, "colLogin"));
            Assert.Contains("Lee-Smith", Column(users, "colLastName"));

            Select(users, r => r.Cells["colLogin"].Value.Equals("ann" + db));
            // The confirmation is answered Yes, so the user is deleted and drops out of the grid.
            Assert.Equal(new[] { "Are you sure you want to delete this user details?" }, Click(f, "btn_deleteuser_Click"));
            Assert.DoesNotContain("ann" + db, Column(users, "colLogin"));
        }

        [Fact]
        public void UsersThatMustStayAreNotDeletedAndNamesAreChecked()
        {
            var data = new AccessDB();
            // Two users are seeded: Bo as an Administrator and Cy as a User.
            data.insertNewUser("Bo", "", "Admin", "bo@example.com", "bo", "pw", "Bo Admin", "Administrator").ExecuteNonQuery();
            data.insertNewUser("Cy", "", "Owner", "cy@example.com", "cy", "pw", "Cy Owner", "User").ExecuteNonQuery();
            var f = Admin("AccessDB", 1);
            DataGridView users = Get<DataGridView>(f, "dgvUserMgmt");
            Select(users, r => r.Cells["colLogin"].Value.Equals("cy"));
            data.insertHeaderDetails("T-1", "Team pump", "Design FMEA", "Cooling", DateTime.Today, DateTime.Today, "Team", "A. Writer", "MY25", "Released").ExecuteNonQuery();
            // The grid row's Tag supplies Cy's user id, and readNewFmeaID's result supplies the
            // FMEA id, making Cy a core team member.
            data.insertCoreTeam(data.readNewFmeaID(), Convert.ToInt32(users.CurrentRow.Tag), "Member").ExecuteNonQuery();
            data.CloseConnection();
            // Contains is used because the handler may show other boxes besides this refusal.
            Assert.Contains("You cannot delete Cy Owner, because Cy Owner is a part of some FMEA or Tool.", Click(f, "btn_deleteuser_Click"));
            Select(users, r => r.Cells["colLogin"].Value.Equals("bo"));
            Assert.Contains("You cannot delete a user with a administrator privilege.", Click(f, "btn_deleteuser_Click"));
            // symphony is the login of user 1, the administrator running the screen, so deleting
            // it is refused.
            Select(users, r => r.Cells["colLogin"].Value.Equals("symphony"));
            Assert.Equal(new[] { "You cannot delete yourself." }, Click(f, "btn_deleteuser_Click"));

            Click(f, "btn_newuser_Click");
            // "cy OWNER" differs from the seeded "Cy Owner" only in case, and it is still refused,
            // so the display name check ignores case.
            FillUser(f, "dan", "dan@example.com", "cy OWNER");
            Assert.Equal(new[] { "Display name already exists. Please enter new display name." }, Click(f, "btn_saveupdateuser_Click"));
            FillUser(f, "dan", "dan@example.com", "Dan", "other");
            Assert.Equal(new[] { "Password does not match confirm password." }, Click(f, "btn_saveupdateuser_Click"));
            // Three rows: the administrator and the two seeded users. Neither refused save added
            // one.
            Assert.Equal(3, users.Rows.Count);
        }

        [Fact]
        public void AccessDataPoolIsSetInTheIniAndItsFilesMoveToANewPool()
        {
            string first = NewFolder("guide.txt"), second = NewFolder();
            var f = Admin("AccessDB", 2);
            TextBox pool = Get<TextBox>(f, "txtBrowseGeneralGuidelinedoc");
            // The path points to a folder that does not exist, so it is refused.
            pool.Text = Path.Combine(temp, "none");
            Assert.Equal(new[] { "Please verify upload path for Common Data Pool." }, Click(f, "btn_set_Click"));
            pool.Text = first;
            // The restart that follows is refused here (the tests are no program of their own).
            Assert.Equal("Upload path is set successfully.", Click(f, "btn_set_Click")[0]);
            // On AccessDB the pool path is stored under [Info] datapoolPath in the ini.
            Assert.Equal(first, frmAdminSettings.ini.IniReadValue("Info", "datapoolPath"));

            // A fresh screen reads the stored path back into the box.
            f = Admin("AccessDB", 2);
            Assert.Equal(first, Get<TextBox>(f, "txtBrowseGeneralGuidelinedoc").Text);
            Get<TextBox>(f, "txtBrowseGeneralGuidelinedoc").Text = second;
            Click(f, "btn_set_Click");
            // Changing the pool moves guide.txt out of the first folder and into the second.
            Assert.True(File.Exists(Path.Combine(second, "guide.txt")));
            Assert.False(File.Exists(Path.Combine(first, "guide.txt")));
        }

        [Fact]
        public void SqlDataPoolMustBeAShareAndALocalFolderIsLeftUnset()
        {
            var data = new SqlDBModule();
            data.deletecommondatapool("commondatapool").ExecuteNonQuery();
            var f = Admin("SqlDB", 2);
            // On SqlDB the database path box is hidden on this tab.
            Assert.False(Get<TextBox>(f, "txtBrowseDBPath").Visible);
            string local = NewFolder();
            Get<TextBox>(f, "txtBrowseGeneralGuidelinedoc").Text = local;
            // Without WMI (Mono) the drive counts as local, as it would be on Windows.
            Assert.Empty(Click(f, "btn_set_Click"));
            // The refused local folder leaves the stored pool empty.
            Assert.Equal("", data.getcommondatapool("commondatapool"));
            // A share-style path is built from the local folder: with "/tmp/x/y", the slashes
            // become backslashes, giving "\tmp\x\y", and the prefixed backslash makes it
            // "\\tmp\x\y".
            string share = @"\" + local.Replace('/', '\\');
            Get<TextBox>(f, "txtBrowseGeneralGuidelinedoc").Text = share;
            Assert.Equal(new[] { "Upload path is set successfully." }, Click(f, "btn_set_Click"));
            Assert.Equal(share, data.getcommondatapool("commondatapool"));
            // Deleting the stored pool leaves the next test without a SQL pool.
            data.deletecommondatapool("commondatapool").ExecuteNonQuery();
            data.CloseConnection();
        }

        /// <summary>The reports program's member login history of the administrator, as its viewer shows it.</summary>
        static string MemberLoginReport(string db = "AccessDB")
        {
            // This audit entry for user 1, on 5 April 2003 at 9:00, falls inside the 1–30 April
            // range set below, so the report has a row to show.
            Data(db).insertAuditTrailDetails(1, 0, new DateTime(2003, 4, 5, 9, 0, 0).ToString(), 0).ExecuteNonQuery();
            var report = new R.FrmAudittrail(false);
            report.Show();
            Find<TabControl>(report, "tcAuditTrail").SelectedIndex = 1;
            Application.DoEvents();
            // Cells[0] is the tick box of symphony's row; setting it to 1 selects that user.
            Find<DataGridView>(report, "dgvATMemberLoginSelectUser").Rows.Cast<DataGridViewRow>().First(r => r.Cells[1].Value.Equals("symphony")).Cells[0].Value = 1;
            Find<DateTimePicker>(report, "dtpATMemberLoginDateFrom").Value = new DateTime(2003, 4, 1);
            Find<DateTimePicker>(report, "dtpATMemberLoginDateTo").Value = new DateTime(2003, 4, 30);
            // Ui.Run wraps the click that builds and shows the report.
            Ui.Run(() => Find<Button>(report, "btn_AtMembersLoginShow").PerformClick());
            // The viewer's first child control holds the report's text, page by page, so this one
            // string carries the header, numbering and image markers.
            string text = Find<Control>(report, "stiViewerControl2").Controls[0].Text;
            report.Dispose();
            return text;
        }

        /// <summary>
        /// Searches child controls at every depth. It throws if no control has that name.
        /// </summary>
        static T Find<T>(Control form, string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ReportsCarryTheLogoPickedHereUntilItIsRemoved(string db)
        {
            string logo = Path.Combine(NewFolder(), "logo.png");
            // A blank 400×100 PNG in a fresh folder serves as the logo to pick.
            using (var image = new Bitmap(400, 100)) image.Save(logo);
            // The "Company Logo" folder beside the test binaries is created before browsing.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Company Logo");
            var f = Admin(db, 3);
            List<string> said = Click(f, "btn_browselogo_Click", d =>
            {
                // The list grows while it is walked, so it ends up holding every nested control of
                // the dialog.
                var all = new List<Control> { d };
                for (int i = 0; i < all.Count; i++) all.AddRange(all[i].Controls.Cast<Control>());
                // The file name box is the plain ComboBox whose style is DropDown; typing the
                // logo's path there and pressing Open picks the file.
                all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = logo;
                all.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            // The resize warning is the first box shown, and it is answered Yes.
            Assert.Equal("The logo you are trying to assign will be resized to fit on the reports.\nDo you want to continue?", said[0]);
            Assert.Equal("logo.png", Path.GetFileName(Get<TextBox>(f, "txtCompanyLogo").Text));
            object reports = typeof(R.frmLogin).Assembly.GetType("FMEAReports.Properties.Settings").GetProperty("Default").GetValue(null);
            // The reports program keeps its own Database setting, so it is pointed at the same
            // database. The finally block puts it back to AccessDB.
            reports.GetType().GetProperty("Database").SetValue(reports, db);
            try
            {
                // While a logo is set, the report text has an "[image]" marker; after
                // btn_removepath_Click it has none.
                Assert.Contains("[image]", MemberLoginReport(db));
                Click(f, "btn_removepath_Click");
                Assert.DoesNotContain("[image]", MemberLoginReport(db));
            }
            finally { reports.GetType().GetProperty("Database").SetValue(reports, "AccessDB"); }
        }

        [Fact]
        public void ReportsShowTheDocumentNumberingSetHere()
        {
            var f = Admin("AccessDB", 3);
            DataGridView reports = Get<DataGridView>(f, "dgvReportsList");
            Select(reports, r => r.Cells[0].Value.Equals("Audit Trail - Member Login History"));
            Get<TextBox>(f, "txtDocumentNo").Text = "QA-DOC-17";
            Get<TextBox>(f, "txtRevNo").Text = "Rev C";
            Assert.Equal(new[] { "settings saved successfully." }, Click(f, "btn_setreportdtls_Click"));
            Select(reports, r => r.Index == 0);
            Select(reports, r => r.Cells[0].Value.Equals("Audit Trail - Member Login History"));
            Assert.Equal("QA-DOC-17", Get<TextBox>(f, "txtDocumentNo").Text);
            string text = MemberLoginReport();
            Assert.Contains("QA-DOC-17", text);
            Assert.Contains("Rev C", text);
            // Clearing and saving again leaves that report with no numbering for later tests.
            Click(f, "btn_clearreportdtls_Click");
            Click(f, "btn_setreportdtls_Click");
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void PurgeDeletesAuditEntriesBeforeTheDateAndKeepsLaterOnes(string db)
        {
            dynamic data = Data(db);
            // Three entries: 31 January at 23:00, 1 February at 08:00, and 5 March.
            foreach (DateTime when in new[] { new DateTime(2001, 1, 31, 23, 0, 0), new DateTime(2001, 2, 1, 8, 0, 0), new DateTime(2001, 3, 5) })
                data.insertAuditTrailDetails(1, 0, when.ToString(), 0).ExecuteNonQuery();
            var f = Admin(db, 4);
            Get<DateTimePicker>(f, "dtpPurgeDate").Value = new DateTime(2001, 2, 1);
            // The message shows the cutoff as a short date.
            Assert.Equal(new[] { "Audit Trail data before " + new DateTime(2001, 2, 1).ToShortDateString() + " deleted." }, Click(f, "btn_deleteaudittrail_Click"));
            var left = new DataTable();
            left.Load(data.readATMemberVisitHistory(1, new DateTime(2000, 1, 1), new DateTime(2002, 1, 1)));
            data.CloseConnection();
            // Only the 31 January entry is gone. 1 February at 08:00 stays, so "before" means
            // before the start of that day.
            Assert.Equal(new[] { new DateTime(2001, 2, 1, 8, 0, 0), new DateTime(2001, 3, 5) }, left.Rows.Cast<DataRow>().Select(r => Convert.ToDateTime(r["AuditDate"])).OrderBy(d => d));
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void CustomFieldsAddedEditedAndDeletedHereAreAskedForByTheNewFmeaDialog(string db)
        {
            var f = Admin(db, 5);
            DataGridView fields = Get<DataGridView>(f, "dgvCustomFields");
            // The blank name in the middle is not added, so the grid ends with the two real names
            // only.
            foreach (string name in new[] { "Customer", "", "Plant" })
            {
                Get<TextBox>(f, "txtCustomFields").Text = name;
                Click(f, "btn_addcustomfields_Click");
            }
            Assert.Equal(new[] { "Customer", "Plant" }, Column(fields, "colCustomFields"));
            Select(fields, r => r.Cells[0].Value.Equals("Plant"));
            // Counts how often the edit dialog opens; the callback answers the first time with a
            // blank name and the second time with the new name.
            int shown = 0;
            // A blank name is not taken: the dialog comes again.
            Click(f, "btn_editcustomfields_Click", d => { ((frmEditCustomFields)d).txtEditCustomField.Text = shown++ == 0 ? "" : "Plant's site"; d.DialogResult = DialogResult.OK; });
            // Two showings confirm the blank answer was refused and the dialog came again.
            Assert.Equal(2, shown);
            // Delete from the menu of a right click on a row that is not the current one.
            Select(fields, r => r.Cells[0].Value.Equals("Plant's site"));
            // The display rectangle of the "Customer" cell, found by that row's index in the
            // column, gives a point to right-click.
            Rectangle at = fields.GetCellDisplayRectangle(0, Column(fields, "colCustomFields").IndexOf("Customer"), false);
            // The handler is private, so it is invoked by reflection with a right-button event 2
            // pixels inside the cell.
            f.GetType().GetMethod("dgvCustomFields_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { fields, new MouseEventArgs(MouseButtons.Right, 1, at.X + 2, at.Y + 2, 0) });
            // The confirmation names "Customer", the row that was clicked, not the current row
            // "Plant's site".
            Assert.Equal(new[] { "Are you sure you want to delete the field 'Customer' ?" }, Run(() => ReportsTests.MenuItem("Delete").PerformClick()));
            Assert.Equal(new[] { "Plant's site" }, Column(fields, "colCustomFields"));

            var dialog = new frmNewFMEA(false);
            dialog.Show();
            // The new-FMEA dialog asks only for the field that is left, under its edited name.
            Assert.Equal(new[] { "Plant's site" }, Column(Get<DataGridView>(dialog, "dgvCustomFieldValues"), "colCustomFieldNames"));
            // Deleting the last field leaves the list empty for later tests.
            Click(f, "btn_deletecustomfields_Click");
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void UnblockRemovesTheSelectedLockThenAll(string db)
        {
            dynamic data = Data(db);
            data.insertHeaderDetails("U-" + db, "Locked pump", "Design FMEA", "Cooling", DateTime.Today, DateTime.Today, "Team", "A. Writer", "MY25", "Released").ExecuteNonQuery();
            int fmea = data.readNewFmeaID();
            // Two locks: one on the FMEA just inserted (type 0), and one on id 99 (type 3).
            data.InsertLockentry(fmea, 0, 1, DateTime.Now.ToString(), "ann").ExecuteNonQuery();
            data.InsertLockentry(99, 3, 1, DateTime.Now.ToString(), "ann").ExecuteNonQuery();
            data.CloseConnection();
            var f = Admin(db, 6);
            DataGridView locks = Get<DataGridView>(f, "dgv_purgedata");
            Assert.Contains("Locked pump", Column(locks, "col_toolname"));
            Select(locks, r => "Locked pump".Equals(r.Cells["col_toolname"].Value));
            // The confirmation is answered Yes, and only the selected lock is removed.
            Assert.Equal(new[] { "Please make sure that none of the tool is being edited by any user \n Do you want to continue?" }, Click(f, "btn_Purge_Click"));
            Assert.DoesNotContain("Locked pump", Column(locks, "col_toolname"));
            // The remaining type 3 lock is listed as "Control Plan (CP)".
            Assert.Contains("Control Plan (CP)", Column(locks, "col_tooltype"));
            // The reports list from tab 3 holds eleven rows even though the screen opened on tab
            // 6.
            Assert.Equal(11, Get<DataGridView>(f, "dgvReportsList").Rows.Count);
            Click(f, "btn_purgeall_Click");
            Assert.Equal(0, locks.Rows.Count);
            // After purging everything, Read_locks returns no rows.
            Assert.False(data.Read_locks().Read());
            // The inserted FMEA is deleted so the next run starts without it.
            data.deleteFMEA(fmea).ExecuteNonQuery();
            data.CloseConnection();
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void MailSettingsAreCheckedSavedAndReadBackWhereTheWorksheetReadsThem(string db)
        {
            var f = Admin(db, 7);
            // Pairs of box name and value. The email and the port are both invalid, so the checks
            // can be seen firing one at a time.
            string[] values = { "txt_hostname", "127.0.0.1", "txt_portnumber", "25a", "txt_username", "qa", "txt_password", "secret", "txt_frommail", "qa@example", "txt_displayname", "FMEA " + db };
            for (int i = 0; i < values.Length; i += 2) Get<TextBox>(f, values[i]).Text = values[i + 1];
            Assert.Equal(new[] { "Email ID is not valid" }, Click(f, "btn_emailsave_Click"));
            Get<TextBox>(f, "txt_frommail").Text = "qa@example.com";
            // The email is fixed first, and only then is the port refused, so the email check runs
            // before the port check.
            Assert.Equal(new[] { "Port number is not valid" }, Click(f, "btn_emailsave_Click"));
            Get<TextBox>(f, "txt_portnumber").Text = "2525";
            Get<CheckBox>(f, "cb_ssl").Checked = true;
            Assert.Equal(new[] { "Email saved successfully" }, Click(f, "btn_emailsave_Click"));
            Click(f, "btn_emailcancel_Click");
            // Cancel closes the screen and disposes it.
            Assert.True(f.IsDisposed);

            f = Admin(db, 7);
            Assert.Equal("2525", Get<TextBox>(f, "txt_portnumber").Text);
            Assert.True(Get<CheckBox>(f, "cb_ssl").Checked);
            // A refused save keeps the stored row.
            Get<TextBox>(f, "txt_frommail").Text = "qa@example";
            Assert.Equal(new[] { "Email ID is not valid" }, Click(f, "btn_emailsave_Click"));
            dynamic data = Data(db);
            var smtp = new DataTable();
            smtp.Load(data.read_SMTPDtls());
            data.CloseConnection();
            // Single requires the table to hold exactly one SMTP row, so each save updates that
            // row rather than adding one.
            DataRow row = smtp.Rows.Cast<DataRow>().Single();
            // One layer can return the port as long, so it is converted to int before comparing
            // with 2525.
            Assert.Equal(new object[] { "127.0.0.1", 2525, "qa", "secret", "qa@example.com", "FMEA " + db },
                new[] { "fldHost", "fldPort", "fldUserName", "fldPassword", "fldFromMail", "fldDisplayName" }.Select(c => row[c] is long ? Convert.ToInt32(row[c]) : row[c]));
        }

        [Theory, InlineData("guideline", "AccessDB"), InlineData("template", "SqlDB")]
        public void DocumentsOfTheDataPoolAreListedSearchedAndAMissingOneIsDropped(string kind, string db)
        {
            // Guidelines are tried on AccessDB and templates on SqlDB.
            bool guideline = kind == "guideline";
            string pool = NewFolder("present.txt");
            Set("Database", db);
            dynamic data = Data(db);
            // The pool is set where each layer reads it: the ini for AccessDB, the commondatapool
            // entry for SqlDB.
            if (db == "AccessDB") frmAdminSettings.ini.IniWriteValue("Info", "datapoolPath", pool);
            else data.insertcommondatapool("commondatapool", pool).ExecuteNonQuery();
            foreach (string file in new[] { "present.txt", "gone.txt" })
                (guideline ? data.insertGuidelineDocs(file, "About " + file, 1) : data.insertTemplate(file, "About " + file, 1)).ExecuteNonQuery();
            data.CloseConnection();

            // The tree screen opens the viewer.
            Form opened = null;
            var tree = new frmFMEATree(false);
            var button = (Button)tree.Controls.Find(guideline ? "btn_guidelines" : "btn_templates", true)[0];
            // The tree form is never shown, and PerformClick does nothing on a control that cannot
            // be selected, so the protected OnClick is invoked. The callback keeps the viewer that
            // opens and closes it.
            Run(() => typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty }), d => { opened = d; d.Close(); });
            Assert.IsType(guideline ? typeof(frmViewGeneralGuidelineDocs) : typeof(frmViewTemplateDocs), opened);

            Form viewer = guideline ? (Form)new frmViewGeneralGuidelineDocs(false) : new frmViewTemplateDocs(false);
            viewer.Show();
            DataGridView docs = Get<DataGridView>(viewer, guideline ? "dgvGeneralGuideline" : "dgvTemplate");
            Get<TextBox>(viewer, "txtSearch").Text = "gone";
            Click(viewer, "pbSearch_Click");
            // The search narrows the list to "gone.txt".
            Assert.Equal(new[] { "gone.txt" }, Column(docs, "DocName"));
            // Viewing the missing file reports it, and the viewer drops that row; the list then
            // shows only present.txt.
            Assert.Equal(new[] { "File not found." }, Click(viewer, guideline ? "btn_viewdocs_Click" : "btn_ViewDocs_Click"));
            Assert.Equal(new[] { "present.txt" }, Column(docs, "DocName"));
            if (db == "SqlDB") data.deletecommondatapool("commondatapool").ExecuteNonQuery();
            (guideline ? data.deleteGuidelineDocs(Convert.ToInt32(docs.Rows[0].Tag), "present.txt") : data.deleteTemplate(Convert.ToInt32(docs.Rows[0].Tag), "present.txt")).ExecuteNonQuery();
            data.CloseConnection();
        }

        [Fact]
        public void PurgeOnAccessDbKeepsTheChosenDayWhateverTimeThePickerHolds()
        {
            dynamic data = Data("AccessDB");
            foreach (DateTime when in new[] { new DateTime(2005, 1, 31, 23, 0, 0), new DateTime(2005, 2, 1, 8, 0, 0) })
                data.insertAuditTrailDetails(1, 0, when.ToString(), 0).ExecuteNonQuery();
            var f = Admin("AccessDB", 4);
            // The picker holds 12:00 on 1 February.
            Get<DateTimePicker>(f, "dtpPurgeDate").Value = new DateTime(2005, 2, 1, 12, 0, 0); // picked on a day, the time of day kept
            Assert.Equal(new[] { "Audit Trail data before " + new DateTime(2005, 2, 1).ToShortDateString() + " deleted." }, Click(f, "btn_deleteaudittrail_Click"));
            var left = new DataTable();
            left.Load(data.readATMemberVisitHistory(1, new DateTime(2005, 1, 1), new DateTime(2006, 1, 1)));
            data.CloseConnection();
            // The 08:00 entry survives even though it is earlier than 12:00, so the purge cuts at
            // the start of the chosen day and ignores the time of day.
            Assert.Equal(new[] { new DateTime(2005, 2, 1, 8, 0, 0) }, left.Rows.Cast<DataRow>().Select(r => Convert.ToDateTime(r["AuditDate"])));
        }
    }
}

/*
 * Drives the main window and home page through their own handlers on the data layer that the
 * Database setting selects, then checks the stored rows and the texts the windows show. Seeding
 * helpers (Fmea, Sheet, BareSecondMode, Tools, NewUser) write through the data layer's own methods
 * by reflection, using Call and Rows. Login then opens a main window over that data. Drive answers
 * every modal window from a timer, so a handler that blocks in a dialog can still run to its end.
 * Settings, ini values and static flags are shared by all tests, so the constructor and Dispose
 * reset them. Set("Database") must come before Db() and Login, because both read that setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FMEAWindows;
using Xunit;

namespace FMEA.Tests
{
    /// <summary>
    /// The main window and home page jobs behind the licence gate, through the forms' own handlers, on the Access
    /// file and again on the SQL Server stand-in. Xvfb has no window manager: Form.ActiveForm is null there, so the
    /// editors open as windows of their own.
    /// </summary>
    [Collection("data layer")]
    public class MainWindowTests : IClassFixture<FreshDatabase>, IDisposable
    {
        /// <summary>
        /// Finds the application's Settings class by name and reads its static Default property.
        /// Set and Get both go through this object, so a value set in one test stays until
        /// something sets it again.
        /// </summary>
        static object Settings { get { return typeof(MDIFmea).Assembly.GetType("FMEAWindows.Properties.Settings").GetProperty("Default").GetValue(null); } }

        /// <summary>
        /// GetProperty returns null for an unknown name, so a misspelt name fails here with a
        /// NullReferenceException. The value must also match the property's type.
        /// </summary>
        static void Set(string name, object value) { Settings.GetType().GetProperty(name).SetValue(Settings, value); }

        /// <summary>
        /// Returns object, so callers cast to the type the setting holds, as in
        /// (string)Get("FmeaID") or (bool)Get("PriviViewOnly").
        /// </summary>
        static object Get(string name) { return Settings.GetType().GetProperty(name).GetValue(Settings); }

        /// <summary>
        /// xunit builds a new instance for each test, so this reset runs before every test.
        /// </summary>
        public MainWindowTests()
        {
            // The admin screen's path Set leaves fileuploadflag on (the program restarts after it).
            Set("fileuploadflag", false);
        }

        /// <summary>
        /// Runs after every test. Facts that never call Set("Database") therefore start on the
        /// Access layer, and demo mode and the close flag are off again.
        /// </summary>
        public void Dispose()
        {
            Set("Database", "AccessDB");
            Set("DemoMode", false);
            MDIFmea.closeflag = false;
            // ToList takes a copy first, so disposing forms cannot change the sequence while it is
            // enumerated. Login picks the last MDIFmea, so a window left open here would be found
            // by a later test.
            foreach (Form f in Ui.OpenForms().ToList()) f.Dispose();
        }

        /// <summary>
        /// Runs action; each modal window it opens gets the next answer: a DialogResult closes it, an Action is run
        /// on it (posted, so the windows it opens get the answers after it). Past the answers a message box gets OK,
        /// a form Cancel. Returns the message texts and the names of the forms met.
        /// </summary>
        static List<string> Drive(Action action, params object[] answers)
        {
            // One entry per modal window met, in the order met: the message text for a message
            // box, or the form's Name.
            var said = new List<string>();
            // Each form is answered once only. It stays open and modal until its posted answer
            // runs, and a later tick must not answer it again.
            var met = new HashSet<Form>();
            // Ticks every 50 ms. The ticks keep coming while action is blocked inside a modal
            // loop, which is what lets them answer the dialog action opened.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Picks the first visible modal form not yet met. A tick with none returns without
                // doing anything.
                Form f = Ui.OpenForms().FirstOrDefault(x => x.Visible && x.Modal && !met.Contains(x));
                if (f == null) return;
                met.Add(f);
                // Message boxes are told apart from other forms by a private instance field named
                // msgbox_text.
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                // For a message box this records the message text; for any other form it records
                // the form's Name.
                said.Add(text != null ? (string)text.GetValue(f) : f.Name);
                // said.Count is the number of windows met so far, so the n-th window gets
                // answers[n-1]. Example: with answers {action, Yes}, the first window runs action
                // and the second gets Yes; a third window gets OK if it is a message box and
                // Cancel if it is a form.
                object a = said.Count <= answers.Length ? answers[said.Count - 1] : text != null ? DialogResult.OK : DialogResult.Cancel;
                // Any answer that is not a DialogResult is cast to Action<Form>, so another type
                // throws InvalidCastException inside the posted call.
                f.BeginInvoke((Action)(() => { if (a is DialogResult) { f.DialogResult = (DialogResult)a; f.Close(); } else ((Action<Form>)a)(f); }));
            };
            // Started before action, because action may not return until its modal windows have
            // been answered.
            timer.Start();
            // DoEvents runs the messages still queued once action has returned, before the timer
            // stops.
            try { action(); Application.DoEvents(); }
            finally { timer.Stop(); timer.Dispose(); }
            // Gives the caller the record of windows met, which the tests compare against the
            // expected sequence of windows.
            return said;
        }

        /// <summary>
        /// Defaults to the administrator account these tests seed with. Windows shown during login
        /// are added to said only when a list is passed in.
        /// </summary>
        static MDIFmea Login(string user = "SYMPHONY", string password = "symphony", List<string> said = null)
        {
            // Shown modeless, so its text boxes can be filled before the login handler runs.
            frmLogin login = new frmLogin(false);
            login.Show();
            // Fills the boxes directly; the login handler reads them when it is clicked.
            login.txtUserName.Text = user;
            login.txtPassword.Text = password;
            (said ?? new List<string>()).AddRange(Drive(() => Ui.Click(login, "btn_login_Click")));
            // Last, because one test logs in twice and both main windows stay open until Dispose.
            return Ui.OpenForms().OfType<MDIFmea>().Last();
        }

        /// <summary>
        /// Single throws when the home page has been closed or when two are open. This is why the
        /// Save As test closes its home page only after its last Home call.
        /// </summary>
        static frmHomePage Home(MDIFmea main) { return main.MdiChildren.OfType<frmHomePage>().Single(); }

        /// <summary>
        /// Short form of the shared reflection lookup of a named control field.
        /// </summary>
        static T Field<T>(Form f, string name) { return Ui.Field<T>(f, name); }

        /// <summary>
        /// PerformClick raises the button's Click as a user click would, so the form's real handler
        /// runs.
        /// </summary>
        static void Press(Form f, string button) { Field<Button>(f, button).PerformClick(); }

        /// <summary>The data layer of the setting: AccessDB or SqlDBModule, called by name (their types differ).</summary>
        static object Db() { return (string)Get("Database") == "SqlDB" ? (object)new SqlModule.SqlDBModule() : new AccessModule.AccessDB(); }

        /// <summary>
        /// Finds the overload by the runtime types of the arguments. The types must therefore match
        /// the signature exactly (int, DateTime, byte[]), and a null argument fails at x.GetType().
        /// </summary>
        static object Call(object db, string method, params object[] a)
        {
            // Returns the method's raw result, which may be a command object or a scalar such as a
            // new ID.
            object r = db.GetType().GetMethod(method, a.Select(x => x.GetType()).ToArray()).Invoke(db, a);
            // When the data layer hands back a command object that has an ExecuteNonQuery method,
            // the command is run here, so the insert and update methods take effect. Scalars such
            // as the int IDs from the read methods have no such method and are returned as they
            // are.
            MethodInfo run = r == null ? null : r.GetType().GetMethod("ExecuteNonQuery");
            if (run != null) run.Invoke(r, null);
            // CloseConnection is called after every call, so the next call starts on its own
            // connection.
            db.GetType().GetMethod("CloseConnection").Invoke(db, null);
            return r;
        }

        /// <summary>
        /// The named method must return an IDataReader; the cast throws for anything else.
        /// </summary>
        static System.Data.DataTable Rows(object db, string method, params object[] a)
        {
            var t = new System.Data.DataTable();
            // DataTable.Load reads the reader to its end, so the rows stay available after the
            // call returns.
            t.Load((System.Data.IDataReader)db.GetType().GetMethod(method, a.Select(x => x.GetType()).ToArray()).Invoke(db, a));
            return t;
        }

        /// <summary>
        /// Defaults to a released Design FMEA. Callers pass "Process FMEA" or "Not Released" for
        /// the list filter cases.
        /// </summary>
        static int Fmea(object db, string no, string type = "Design FMEA", string status = "Released")
        {
            // Both dates are the current time. The other header values are fixed texts that no
            // test reads back.
            Call(db, "insertHeaderDetails", no, "Pump " + no, type, "Cooling", DateTime.Now, DateTime.Now, "Team", "A. Writer", "MY25", status);
            // Relies on readNewFmeaID giving the ID of the header that was just inserted.
            return (int)Call(db, "readNewFmeaID");
        }

        /// <summary>An FMEA with one worksheet row: item, function, requirement, failure mode, effect, cause, action.</summary>
        static int Sheet(object db, string no)
        {
            // Every level's new ID is read back straight after its insert, so the next insert can
            // hang beneath it. The order item, function, requirement, failure mode, cause, action
            // cannot change.
            int f = Fmea(db, no);
            Call(db, "insertNewItem", f, "Impeller", 1, "10");
            Call(db, "insertNewFunc", (int)Call(db, "readNewItemID"), "Move coolant", 1);
            Call(db, "insertNewReq", (int)Call(db, "readNewFuncID"), "20 l/min", 1);
            // The failure mode carries "SC", which the Excel test expects in the sixth column it
            // reads.
            Call(db, "insertNewFM", (int)Call(db, "readNewReqID"), "Low flow", 1, "SC");
            int fm = (int)Call(db, "readNewFMID");
            Call(db, "insertNewEffect", fm, "Engine overheats", 8, 1);
            // The report and export tests look for the cause text and the value 96 given here.
            Call(db, "insertNewCause", fm, "Worn blade", "Hardened steel", 3, "Flow test", 4, 96, 1);
            // The report and export tests look for the action text and the value 64 given here.
            Call(db, "insertNewAction", (int)Call(db, "readNewCauID"), f, fm, "Add wear check", 0, "2025/03/01", "Checked", "2025/04/01", 8, 2, 4, 64, 0, 1);
            // Puts user 1 on the team with role O; the save and Save As tests expect "1 O" back.
            Call(db, "insertCoreTeam", f, 1, "O");
            return f;
        }

        /// <summary>
        /// The new user gets the role "User". The ID is found through the Login column, and Single
        /// requires that login to be unique, which is why callers add the database name or a
        /// test-specific word.
        /// </summary>
        static int NewUser(object db, string login, string name)
        {
            Call(db, "insertNewUser", name, "", "", "", login, "pw", name, "User");
            // Converts with Convert.ToInt32 because the two data layers may return the ID column
            // as different numeric types.
            return Rows(db, "readUserDetails").Rows.Cast<System.Data.DataRow>().Where(r => r["Login"].ToString() == login).Select(r => Convert.ToInt32(r["UserID"])).Single();
        }

        /// <summary>
        /// Compares as strings, so an int ID and a text cell can match. First throws when no row
        /// holds the value.
        /// </summary>
        static void Pick(DataGridView grid, string column, object value)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => value.ToString() == Convert.ToString(r.Cells[column].Value));
            // Makes the first visible column's cell current, since a grid will not make a hidden
            // cell current. Changing the current cell raises the grid's selection events, which
            // the home page acts on: the privilege tests read PriviViewOnly right after Pick.
            grid.CurrentCell = row.Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index];
            // The row is also marked selected, so handlers that read SelectedRows see it as well.
            row.Selected = true;
        }

        static List<string> Col(DataGridView grid, string column)
        {
            // Convert.ToString turns a null cell into "", so rows without a value still count.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToList();
        }

        /// <summary>Home ▸ Export to Excel into a new .xlsx, saved through the file dialog, with the desktop's opener a
        /// script that notes what it was asked to open (as the worksheet's attachment test has it): the saved file, and
        /// what the opener got.</summary>
        static string ExportToExcel(frmHomePage home, out string opened)
        {
            // A GUID keeps each export's file apart. The opener folder is named after the file,
            // and the old PATH is kept so it can be put back.
            string path = Path.Combine(Path.GetTempPath(), "fmea-" + Guid.NewGuid().ToString("N") + ".xlsx"), opener = path + ".bin", env = Environment.GetEnvironmentVariable("PATH");
            // The folder holds a script named xdg-open, so a lookup of that name on PATH finds the
            // script first.
            Directory.CreateDirectory(opener);
            // The script writes its first argument into a file called opened, beside the script.
            File.WriteAllText(Path.Combine(opener, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/opened\"\n");
            // Waits for chmod to finish, so the script can be run before the export starts.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(opener, "xdg-open")).WaitForExit();
            // Prepended, so the script wins over any xdg-open later on PATH. It lasts only until
            // the finally block.
            Environment.SetEnvironmentVariable("PATH", opener + ":" + env);
            try
            {
                // Exactly one modal window is expected: the save dialog. The answer reaches the
                // FileDialog through the form's private owner field, types the path into its file
                // name box and clicks its save button, all through private fields of the
                // FileDialog in use.
                Assert.Single(Drive(() => Ui.Click(home, "btnExcel_Click"), (Action<Form>)(f =>
                {
                    object dialog = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = path;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                })));
                // Polls up to 50 times at 100 ms, so at most 5 s, for the script's output.
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(opener, "opened")); i++) System.Threading.Thread.Sleep(100);
                // Throws FileNotFoundException when the script never ran, which fails the test.
                opened = File.ReadAllText(Path.Combine(opener, "opened")).Trim();
            }
            finally { Environment.SetEnvironmentVariable("PATH", env); }
            // Runs only when the export succeeded; PATH is restored in every case.
            Directory.Delete(opener, true);
            // The caller reads the workbook from this path and deletes it afterwards.
            return path;
        }

        /// <summary>
        /// Checks the main window for an administrator and for an ordinary user, and the FMEA list
        /// on the home page.
        /// </summary>
        [Fact]
        public void LoginOpensMainWindowWithHomePageListingTheFmeas()
        {
            int id = Fmea(Db(), "MW-1");
            // An ordinary user with role "User", for the second login at the end of the test.
            Call(Db(), "insertNewUser", "Una", "", "", "", "una", "pw", "Una User", "User");
            MDIFmea main = Login();
            frmHomePage home = Home(main);
            // The MDI client area must be more than half as tall as the home page, so the page
            // shows inside the main window.
            Assert.True(main.Controls.OfType<MdiClient>().Single().Height > home.Height / 2);
            Assert.Contains("MW-1", Col(Field<DataGridView>(home, "dgvFMEA"), "FmeaNo"));
            // The administrator sees the admin menu.
            Assert.True(Field<MenuStrip>(main, "menuStrip").Items["adminMenu"].Visible);
            // The status text ends with the role and three trailing spaces.
            Assert.EndsWith("Administrator   ", Field<ToolStripLabel>(main, "tslblLoggedinAs").Text);
            // A second login as the ordinary user; Login returns this newer window, and its admin
            // menu is hidden.
            Assert.False(Field<MenuStrip>(Login("una", "pw"), "menuStrip").Items["adminMenu"].Visible);
        }

        /// <summary>
        /// Runs once on Access and once on SQL Server, on the same windows.
        /// </summary>
        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void NewDesignAndProcessFmeasAreSavedWithTheirTeamAndOpenInTheTree(string database)
        {
            // Must come before Db(), which picks the data layer from this setting.
            Set("Database", database);
            object db = Db();
            // The new custom field appears as a row in the new FMEA form's custom field grid. The
            // database name in the tag keeps the two runs apart.
            Call(db, "insertCustomFieldsDetails", "Plant " + database);
            MDIFmea main = Login();
            // The first answer fills in the new FMEA form. The second answers the team window that
            // adding the core team opens.
            Drive(() => Home(main).rbtn_newdesignfmea_Click(null, EventArgs.Empty), (Action<Form>)(f =>
            {
                var n = (frmNewFMEA)f;
                n.txtFmeaNo.Text = "ND-" + database;
                n.txtPrepBy.Text = "Q. Tester";
                n.rdbReleased.Checked = true;
                // Index 1 of the edit privilege box is what readFmeaPriviledges later returns as
                // 1.
                n.cmbEditPriviledge.SelectedIndex = 1;
                // Single: exactly one grid row may carry this run's tag name.
                DataGridViewRow plant = n.dgvCustomFieldValues.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == "Plant " + database);
                ((DataGridViewComboBoxCell)plant.Cells["colCustomFieldValues"]).Items.Add("Leipzig");
                plant.Cells["colCustomFieldValues"].Value = "Leipzig";
                // Opens a modal team window, which the second answer handles. The save press below
                // runs only after that window has closed.
                Ui.Click(n, "btn_addcoreteam_Click");
                Press(n, "btn_save");
            }), (Action<Form>)(f =>
            {
                // Ticks column 2 of the first user row; the saved team is expected to be user 1
                // with role O.
                Field<DataGridView>(f, "dgvUsers").Rows[0].Cells[2].Value = true;
                Press(f, "btn_save");
            }));
            // The FmeaID setting holds the saved FMEA's ID as a string.
            int id = int.Parse((string)Get("FmeaID"));
            // Saving opens the tree editor on the new FMEA.
            Assert.Equal(id, Ui.OpenForms().OfType<frmFMEATree>().Single().FMEAID);
            System.Data.DataRow header = Rows(db, "readSelectedFMEADetails", id).Rows[0];
            // The type is stored as "D" and the design responsibility as "Administrator", even
            // though only the preparer was typed in.
            Assert.Equal("ND-" + database + "|D|Released|Administrator|Q. Tester", string.Join("|", new[] { "FmeaNo", "FmeaType", "FmeaStatus", "DesignResponsibility", "PreparedBy" }.Select(c => header[c])));
            // The team rows read back as user ID and role, joined with ";".
            Assert.Equal("1 O", string.Join(";", Rows(db, "readCoreTeam", id).Rows.Cast<System.Data.DataRow>().Select(r => r["UserID"] + " " + r["Role"])));
            Assert.Equal(1, Call(db, "readFmeaPriviledges", id));
            // Looks the tag ID up by name, because the value is stored against the tag ID.
            int tag = Rows(db, "readCustomFieldsDetails").Rows.Cast<System.Data.DataRow>().Where(r => r["TagName"].ToString() == "Plant " + database).Select(r => Convert.ToInt32(r["TagID"])).Single();
            // The value chosen in the combo cell is stored against this FMEA and this tag.
            Assert.Equal("Leipzig", Call(db, "readTagValuesDetailsForFmeatag", id, tag));

            // Any further window this opens gets the default answer: OK for a message box, Cancel
            // for a form.
            Drive(() => Home(main).rbtn_newprocessfmea_Click(null, EventArgs.Empty), (Action<Form>)(f =>
            {
                var n = (frmNewFMEA)f;
                n.txtFmeaNo.Text = "NP-" + database;
                n.txtPrepBy.Text = "Q. Tester";
                Press(n, "btn_save");
            }));
            // A process FMEA is stored with type "P".
            Assert.Equal("P", Rows(db, "readSelectedFMEADetails", int.Parse((string)Get("FmeaID"))).Rows[0]["FmeaType"]);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void OpenTakesTheEditLockASecondUserOnlyReadsAndExitReleasesMyLocks(string database)
        {
            Set("Database", database);
            object db = Db();
            // Three FMEAs: mine has no lock, taken is locked by another user, and left is locked
            // by user 1 under this machine's user name.
            int mine = Fmea(db, "OL-A"), taken = Fmea(db, "OL-B"), left = Fmea(db, "OL-C");
            // The other user's display name is what the read-only message must show.
            int eve = NewUser(db, "eve" + database, "Eve Other");
            // The lock entries use 0 as their second argument, as the FMEA locks in these tests
            // do.
            Call(db, "InsertLockentry", taken, 0, eve, DateTime.Now.ToString(), "eve");
            Call(db, "InsertLockentry", left, 0, 1, DateTime.Now.ToString(), Environment.UserName);
            MDIFmea main = Login();
            DataGridView list = Field<DataGridView>(Home(main), "dgvFMEA");
            var messages = new List<string>();
            // Mine is opened from the main menu's edit item and taken from the home page's open
            // button. Each tree's message records how the lock went.
            foreach (int id in new[] { mine, taken })
            {
                // Picking the row is what tells both handlers which FMEA to open.
                Pick(list, "dgv_FmeaID", id);
                if (id == mine) Ui.Click(main, "editFMEA_Click");
                else Home(main).rbtn_openeditfmea_Click(null, EventArgs.Empty);
                messages.Add(Ui.OpenForms().OfType<frmFMEATree>().Single(t => t.FMEAID == id).message);
            }
            // No lock was held on mine, so it opens for editing.
            Assert.Equal("You have an Edit Privilege to this FMEA.", messages[0]);
            // The rest of the message is the time the other user's lock was taken.
            Assert.StartsWith("Read only - FMEA being edited by Eve Other Since ", messages[1]);
            // Opening mine for editing added exactly one lock row.
            Assert.Equal(1, Rows(db, "Read_lock", mine).Rows.Count);
            // The trees are disposed before exit, so exit finds no editor windows open.
            Ui.OpenForms().OfType<frmFMEATree>().ToList().ForEach(t => t.Dispose());

            // Exit asks for confirmation, and Yes is the first answer.
            Drive(() => Ui.Click(main, "exitFMEA_Click"), DialogResult.Yes);
            // User 1's lock on left is released on exit.
            Assert.Equal(0, Rows(db, "Read_lock", left).Rows.Count);
            // The other user's lock on taken stays.
            Assert.Equal(1, Rows(db, "Read_lock", taken).Rows.Count);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void SaveAsCopiesTheWorksheetAndDeleteRemovesTheCopy(string database)
        {
            Set("Database", database);
            object db = Db();
            // Seeds a full worksheet, so the copy can be checked row by row.
            int id = Sheet(db, "SA-1");
            MDIFmea main = Login();
            DataGridView list = Field<DataGridView>(Home(main), "dgvFMEA");
            Pick(list, "dgv_FmeaID", id);
            // The Save As form gets the new number. The "Saved Successfully." message after it
            // gets the default OK.
            Assert.Equal(new[] { "frmSaveAs", "Saved Successfully." }, Drive(() => Ui.Click(main, "saveAsFMEA_Click"), (Action<Form>)(f =>
            {
                Field<TextBox>(f, "txtFmeaNo").Text = "SA-2";
                Press(f, "btn_SaveAs");
            })));
            // The copy is the newest FMEA.
            int copy = (int)Call(db, "readNewFmeaID");
            // The copy has the source's item.
            Assert.Equal("Impeller", Rows(db, "readItemDetails", copy).Rows[0]["ItemDescription"]);
            // The copy also has the source's core team.
            Assert.Equal("1 O", string.Join(";", Rows(db, "readCoreTeam", copy).Rows.Cast<System.Data.DataRow>().Select(r => r["UserID"] + " " + r["Role"])));

            // Picked by number, since the copy's ID is not shown to the test as a grid value.
            Pick(list, "FmeaNo", "SA-2");
            // The confirmation gets Yes; the message that follows gets the default OK.
            Assert.Equal(new[] { "Are you sure you want to delete FMEA 'SA-2'?", "FMEA 'SA-2' Deleted." },
                Drive(() => Home(main).rbtn_deletefmea_Click(null, EventArgs.Empty), DialogResult.Yes));
            Assert.DoesNotContain("SA-2", Col(list, "FmeaNo"));
            // The copy's header row is gone from the database, not only from the grid.
            Assert.Equal(0, Rows(db, "readSelectedFMEADetails", copy).Rows.Count);
            // With every window closed, Save As has nothing to copy and does nothing.
            Home(main).Close();
            // No window appears at all, so Drive's list stays empty.
            Assert.Empty(Drive(() => Ui.Click(main, "saveAsFMEA_Click")));
        }


        [Fact]
        public void DeleteFromTheContextMenuDeletesTheRightClickedRow()
        {
            object db = Db();
            // This row is selected first, so the test can see that the right click moves the
            // selection.
            Fmea(db, "RC-1");
            int clicked = Fmea(db, "RC-2");
            frmHomePage home = Home(Login());
            DataGridView list = Field<DataGridView>(home, "dgvFMEA");
            Pick(list, "FmeaNo", "RC-1");
            // The row index of the FMEA to be right-clicked.
            int row = Col(list, "FmeaNo").IndexOf("RC-2");
            // GetCellDisplayRectangle gives an empty rectangle for a row that is not on screen, so
            // the row is scrolled into view first.
            list.FirstDisplayedScrollingRowIndex = row;
            // cutOverflow false gives the cell's full rectangle.
            System.Drawing.Rectangle at = list.GetCellDisplayRectangle(list.Columns["FmeaNo"].Index, row, false);
            // Calls the private mouse handler with a right click two pixels inside the cell, as if
            // the user had clicked it.
            home.GetType().GetMethod("dgvFMEA_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(home, new object[] { list, new MouseEventArgs(MouseButtons.Right, 1, at.X + 2, at.Y + 2, 0) });
            // Only the right-clicked row is selected afterwards.
            Assert.Equal(new[] { row }, list.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
            // The context menu's delete acts on that row: it asks about RC-2, and the Yes answer
            // deletes it.
            Assert.Equal(new[] { "Are you sure you want to delete FMEA 'RC-2'?", "FMEA 'RC-2' Deleted." },
                Drive(() => Field<ToolStripMenuItem>(home, "deletefmea").PerformClick(), DialogResult.Yes));
            Assert.Equal(0, Rows(db, "readSelectedFMEADetails", clicked).Rows.Count);
            // The row selected before the right click stays in the list.
            Assert.Contains("RC-1", Col(list, "FmeaNo"));
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void TheListFiltersByTypeAndTeamAndSearchesHeaderAndCustomFields(string database)
        {
            Set("Database", database);
            object db = Db();
            // "A" or "S", so names such as "LD-A" are four characters long and unique to the run.
            string s = database.Substring(0, 1);
            // LD: a released Design FMEA with no team.
            Fmea(db, "LD-" + s);
            // LP: a released Process FMEA, which gets the custom field value.
            int p = Fmea(db, "LP-" + s, "Process FMEA");
            // LN: a Design FMEA that is not released and has no team.
            Fmea(db, "LN-" + s, "Design FMEA", "Not Released");
            // LM: a Process FMEA that is not released, with user 1 on its team.
            int m = Fmea(db, "LM-" + s, "Process FMEA", "Not Released");
            Call(db, "insertCoreTeam", m, 1, "O");
            Call(db, "insertCustomFieldsDetails", "Line " + s);
            // The tag ID the value below is stored under.
            int tag = Rows(db, "readCustomFieldsDetails").Rows.Cast<System.Data.DataRow>().Where(r => r["TagName"].ToString() == "Line " + s).Select(r => Convert.ToInt32(r["TagID"])).Single();
            // Only LP has a value for this run's custom field.
            Call(db, "insertCustomFieldValues", p, tag, "Line 7");
            frmHomePage home = Home(Login());
            DataGridView list = Field<DataGridView>(home, "dgvFMEA");
            // Keeps only this run's four-character names, sorted, so rows from other tests do not
            // count.
            Func<List<string>> mine = () => Col(list, "FmeaNo").Where(n => n.EndsWith("-" + s) && n.Length == 4).OrderBy(n => n).ToList();
            var shown = new List<string>();
            // Each filter is applied by setting the combo box item; the list is read straight
            // after.
            foreach (string filter in new[] { "Design FMEAs", "Process FMEAs", "All", "My FMEAs" })
            {
                Field<ComboBox>(home, "cmbPDAll").SelectedItem = filter;
                shown.Add(string.Join(",", mine()));
            }
            // Expected lists, in order: Design gives LD, Process gives LM and LP, All gives LD, LM
            // and LP, and My FMEAs gives LM. LN, not released and without a team, appears under no
            // filter.
            Assert.Equal(new[] { "LD-" + s, "LM-" + s + ",LP-" + s, "LD-" + s + ",LM-" + s + ",LP-" + s, "LM-" + s }, shown);

            // A search by number: "P-" + s matches only LP among this run's names.
            Field<ComboBox>(home, "cmbSearchIn").SelectedItem = "FMEA Number";
            Field<TextBox>(home, "txtSearch").Text = "P-" + s;
            Ui.Click(home, "btn_FindNow_Click");
            Assert.Equal(new[] { "LP-" + s }, mine());
            Field<ComboBox>(home, "cmbSearchIn").SelectedItem = "Line " + s;
            Field<TextBox>(home, "txtSearch").Text = "line 7";
            Ui.Click(home, "btn_FindNow_Click");
            Assert.Equal(new[] { "LP-" + s }, Col(list, "FmeaNo"));
            // Show All clears the search box. The My FMEAs filter set last still holds, so only LM
            // is listed.
            Ui.Click(home, "btn_ShowAll_Click");
            Assert.Equal("", Field<TextBox>(home, "txtSearch").Text);
            Assert.Equal(new[] { "LM-" + s }, mine());
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void WorksheetReportsExcelExportAndDatabaseSearchShowTheFmeasRows(string database)
        {
            Set("Database", database);
            // Seeds a full worksheet under this run's number.
            int id = Sheet(Db(), "WR-" + database);
            frmHomePage home = Home(Login());
            Pick(Field<DataGridView>(home, "dgvFMEA"), "dgv_FmeaID", id);
            var reports = new List<string>();
            // Takes the text of the report viewer's one TextBox, then closes the report.
            Action<Form> read = f => { reports.Add(((frmstimulsoftReport)f).stiViewerControl1.Controls.OfType<TextBox>().Single().Text); f.Close(); };
            // The A3 report, then the A4 report, then the table view each open one report window.
            Drive(() => Ui.Click(home, "btnA3_Click"), read);
            Drive(() => Ui.Click(home, "btnA4_Click"), read);
            Drive(() => home.rbtn_TableView_Click(null, EventArgs.Empty), read);
            Assert.Equal(3, reports.Count);
            // Every report holds the FMEA number, each level's text, and the two values 96 and 64
            // seeded in Sheet.
            foreach (string text in reports)
                foreach (string cell in new[] { "WR-" + database, "Impeller", "Low flow", "Engine overheats", "Worn blade", "96", "Add wear check", "64" })
                    Assert.Contains(cell, text);

            // The script must have been asked to open exactly the saved file.
            string path = ExportToExcel(home, out string opened);
            Assert.Equal(path, opened);
            using (FileStream file = File.OpenRead(path))
            {
                // Reads the first sheet with NPOI.
                NPOI.SS.UserModel.ISheet sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(file).GetSheetAt(0);
                // The header's FMEA number is in row 1, column 9.
                Assert.Equal("WR-" + database, sheet.GetRow(1).GetCell(9).StringCellValue);
                // Row 7 is the first worksheet row. The chosen columns hold its values from item
                // to action, and column 20 holds "Complete".
                Assert.Equal("Impeller|Move coolant|20 l/min|Low flow|8|SC|Worn blade|96|Add wear check|64|Complete",
                    string.Join("|", new[] { 0, 1, 2, 3, 5, 6, 7, 12, 13, 19, 20 }.Select(c => sheet.GetRow(7).GetCell(c).ToString().Trim())));
            }
            // The export file is deleted once it has been read.
            File.Delete(path);

            var hits = new List<string>();
            Drive(() => Ui.Click(home, "btn_Dbsearch_Click"), (Action<Form>)(f =>
            {
                // Index 5 of the search box is the choice under which "worn" finds the cause.
                Field<ComboBox>(f, "cmb_searchin").SelectedIndex = 5;
                Field<TextBox>(f, "txt_search").Text = "worn";
                // The search runs inside the posted answer, while the search window is modal.
                Ui.Click(f, "btn_search_Click");
                // Cells 1 and 2 give the found text and the item it is under.
                hits.AddRange(Field<DataGridView>(f, "dgv_results").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + " in " + r.Cells[2].Value));
                f.Close();
            }));
            // The lower-case "worn" finds "Worn blade".
            Assert.Contains("Worn blade in Impeller", hits);
        }

        /// <summary>
        /// Each row holds a tab's grid, its New, Open and Delete handlers, and the editor form
        /// type. Rows 1 and 5, and rows 2 and 6, are the fault and event tree tabs on the design
        /// and process sides; each pair opens the same editor type.
        /// </summary>
        static readonly string[][] ToolTabs =
        {
            new[] { "dgv_DFMEApdiag", "btn_NewPdiagram_Click", "openpdiag_Click", "deletepdiag_Click", "frmPDiagram" },
            new[] { "dgv_DFMEAFTA", "btn_NewFTA_Click", "opendfta_Click", "deletedfta_Click", "frmFTA" },
            new[] { "dgv_DFMEAETA", "btn_NewETA_Click", "opendeta_Click", "deletedeta_Click", "frmETA" },
            new[] { "dgv_PFMEApfc", "btn_NewPFC_Click", "openpfc_Click", "deletepfc_Click", "frmPFC" },
            new[] { "dgv_PFMEAcp", "btn_NewCP_Click", "opencp_Click", "deletecp_Click", "frmControlPlan" },
            new[] { "dgv_PFMEAFTA", "btn_NewFTAP_Click", "openpfta_Click", "deletepfta_Click", "frmFTA" },
            new[] { "dgv_PFMEAETA", "btn_NewETAP_Click", "openpeta_Click", "deletepeta_Click", "frmETA" },
        };

        /// <summary>One document of each tool kind, made by the administrator; name ends with the given suffix.</summary>
        static void Tools(object db, string suffix, int owner = 1, int privilege = 1)
        {
            // The flow chart and control plan inserts take the time as text.
            string now = DateTime.Now.ToString();
            // The parameter diagram's binary content is an empty byte array.
            Call(db, "InsertMasterDataPDiagram", "PD " + suffix, new byte[0], owner, privilege, owner);
            // Kind 1 names the FT document and kind 2 the ET document, both stored by the same
            // method.
            Call(db, "InsertMasterDataFEBDiagram", 1, "FT " + suffix, "", owner, privilege, owner);
            Call(db, "InsertMasterDataFEBDiagram", 2, "ET " + suffix, "", owner, privilege, owner);
            // The flow chart insert takes privilege before owner, unlike the diagram inserts.
            Call(db, "InsertMasterDataProcessFlowChart", "PF " + suffix, "Dept", "Product", privilege, now, owner);
            // The control plan insert takes owner and privilege at the end.
            Call(db, "InsertMasterDataControlPlan", "CP " + suffix, "Prototype", "P1", "Part", "Org", "OC", "Kim", now, now, now, now, now, now, owner, privilege);
        }

        /// <summary>Runs open and returns the type and title of the window it opened, after closing it.</summary>
        static string Opened(Action open, params object[] answers)
        {
            // Stays null if read never runs.
            string seen = null;
            // The title is the form's Text, after the type name.
            OpenedWindow(open, null, f => seen = f.GetType().Name + ": " + f.Text, answers);
            return seen;
        }

        /// <summary>
        /// Runs open, hands the window it opened to read and closes it; the messages open showed go to said when given.
        /// </summary>
        static void OpenedWindow(Action open, List<string> said, Action<Form> read, params object[] answers)
        {
            // The forms open before the call, so the new window can be found by difference.
            List<Form> before = Ui.OpenForms().ToList();
            // The answers apply to the windows open shows.
            List<string> shown = Drive(open, answers);
            if (said != null) said.AddRange(shown);
            // Single: exactly one new window may stay open after the answers.
            Form f = Ui.OpenForms().Except(before).Single();
            // read sees the window before it is closed.
            read(f);
            // Closing may ask whether to save; No is the first answer.
            Drive(() => f.Close(), DialogResult.No);
            // Disposed, so the next OpenedWindow's before list does not hold it.
            f.Dispose();
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ToolTabsListSearchOpenEmptyOrExistingAndDeleteTheDocuments(string database)
        {
            // Set before seeding, so the documents go to this run's database.
            Set("Database", database);
            // One document per kind, named with this run's suffix.
            Tools(Db(), "tab " + database);
            frmHomePage home = Home(Login());
            foreach (string[] tab in ToolTabs)
            {
                DataGridView grid = Field<DataGridView>(home, tab[0]);
                // Derives the search box name. Example: "dgv_PFMEApfc" gives "txt_PFMEAPFCsearch",
                // and "dgv_PFMEAcp" gives "txt_PFMEACPsearch". The design tabs keep their case, as
                // in "txt_DFMEApdiagsearch".
                string box = tab[0].Replace("dgv_", "txt_").Replace("pfc", "PFC").Replace("cp", "CP") + "search";
                Field<TextBox>(home, box).Text = "tab " + database;
                // The Enter key in the box runs the search; the private handler is called with a
                // null sender.
                home.GetType().GetMethod(box + "_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(home, new object[] { null, new KeyPressEventArgs('\r') });
                // Exactly one document matches this run's suffix for each tab.
                Assert.Single(grid.Rows);
                string name = grid.Rows[0].Cells["toolname"].Value.ToString();
                // The New handler opens an editor of the row's form type.
                Assert.StartsWith(tab[4] + ": ", Opened(() => Ui.Click(home, tab[1])));
                Pick(grid, "toolname", name);
                // Opening the picked document puts " - " and its name at the end of the window
                // title.
                Assert.EndsWith(" - " + name, Opened(() => Ui.Click(home, tab[2])));
            }
            // A double click opens the document while a new, unsaved editor of its kind is open.
            foreach (string[] tab in new[] { ToolTabs[0], ToolTabs[2], ToolTabs[3] })
            {
                // Design parameter diagram, design event tree and flow chart.
                DataGridView grid = Field<DataGridView>(home, tab[0]);
                List<Form> before = Ui.OpenForms().ToList();
                // Opens a new, empty editor of the tab's kind.
                Ui.Click(home, tab[1]);
                Form blank = Ui.OpenForms().Except(before).Single();
                blank.MdiParent = home.MdiParent;   // as the active main window makes it
                // The design event tree's double click handler has the suffix "_1".
                MethodInfo open = home.GetType().GetMethod(tab[0] + (tab[0] == "dgv_DFMEAETA" ? "_CellDoubleClick_1" : "_CellDoubleClick"), BindingFlags.NonPublic | BindingFlags.Instance);
                // Double clicking cell 0 of row 0 opens that document in a window of its own.
                Assert.EndsWith(" - " + grid.Rows[0].Cells["toolname"].Value, Opened(() => open.Invoke(home, new object[] { grid, new DataGridViewCellEventArgs(0, 0) })));
                // The empty editor is closed, and No answers any save prompt.
                Drive(() => blank.Close(), DialogResult.No);
            }
            // Deletes from the first five tabs only. The process tree tabs list the same trees as
            // the design ones, so their documents are already gone.
            foreach (string[] tab in ToolTabs.Take(5))
            {
                DataGridView grid = Field<DataGridView>(home, tab[0]);
                // Each tab holds only this run's document, as the search left it.
                string name = grid.Rows[0].Cells["toolname"].Value.ToString();
                Pick(grid, "toolname", name);
                // Only the confirmation is shown. It gets Yes and nothing else follows.
                Assert.Equal(new[] { "Are you sure you want to delete '" + name + "'?" }, Drive(() => Ui.Click(home, tab[3]), DialogResult.Yes));
                Assert.DoesNotContain(name, Col(grid, "toolname"));
            }
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ToolsMenuPicksSearchesStartsAndDeletesEachKind(string database)
        {
            // Set before seeding, so the documents go to this run's database.
            Set("Database", database);
            Tools(Db(), "menu " + database);
            MDIFmea main = Login();
            foreach (string kind in new[] { "FTA", "ETA", "ControlPlan", "PFC", "PDiagram" })
            {
                // name is filled by find each time it runs.
                string handler = "tSM_Open" + kind + "_Click", name = null;
                // Finds this run's single document in the picker window and selects it.
                Action<Form> find = f =>
                {
                    DataGridView grid = Field<DataGridView>(f, "dgv_tools");
                    Field<TextBox>(f, "txt_search").Text = "menu " + database;
                    Ui.Click(f, "btn_search_Click");
                    name = grid.Rows.Cast<DataGridViewRow>().Single().Cells["toolname"].Value.ToString();
                    Pick(grid, "toolname", name);
                };
                // Edit in the picker opens the picked document, so the title ends with its name.
                string title = Opened(() => Ui.Click(main, handler), (Action<Form>)(f => { find(f); Press(f, "btn_Edit"); }));
                Assert.EndsWith(" - " + name, title);
                // New opens a blank editor, whose title has no " - ".
                Assert.DoesNotContain(" - ", Opened(() => Ui.Click(main, handler), (Action<Form>)(f => Press(f, "btn_New"))));
                var left = new List<string>();
                // The picker gets the action. The delete confirmation, the second window, gets
                // Yes. The remaining names are read before the picker closes.
                Drive(() => Ui.Click(main, handler), (Action<Form>)(f =>
                {
                    find(f);
                    Press(f, "btn_delete");
                    left = Col(Field<DataGridView>(f, "dgv_tools"), "toolname");
                    f.Close();
                }), DialogResult.Yes);
                // The deleted document is gone from the picker's list.
                Assert.DoesNotContain(name, left);
            }
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void MenusChangeThePasswordShowConnectionAndStartTheOtherPrograms(string database)
        {
            // Set before Login, so the main window opens on this run's data layer.
            Set("Database", database);
            MDIFmea main = Login();
            // Builds the answer for the password form from the old password given.
            Func<string, Action<Form>> change = old => f =>
            {
                Field<TextBox>(f, "txtOldPassword").Text = old;
                Field<TextBox>(f, "txtNewPassword").Text = Field<TextBox>(f, "txtConfirmPassword").Text = "s3cret";
                Press(f, "btn_saveCP");
                // A wrong old password leaves the form open, so the answer closes it.
                if (f.Visible) f.Close();
            };
            // Entry 0 is the form's name and entry 1 the message that followed.
            Assert.Equal("Old password does not match...", Drive(() => Ui.Click(main, "changePassword_Click"), change("wrong"))[1]);
            Assert.Equal("Password changed successfully...", Drive(() => Ui.Click(main, "changePassword_Click"), change("symphony"))[1]);
            // The new password now logs in and the old one no longer does.
            Assert.True(new frmLogin(false).CheckUser("symphony", "s3cret"));
            Assert.False(new frmLogin(false).CheckUser("symphony", "symphony"));

            // Under xunit the base folder lacks the closing '/' a program run has; the menus append names to it.
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            // Kept, so the finally block can put it back.
            string appBase = setup.ApplicationBase;
            setup.ApplicationBase = appBase.TrimEnd('/') + "/";
            try
            {
                // Started gives the reports program's command line: the user, the new password,
                // and a field that ends with "~Demo~Copy".
                Assert.Matches(@"FMEAReports\.exe symphony s3cret \S+~Demo~Copy$", Started(() => Ui.Click(main, "reportsMenu_Click")));
                Assert.EndsWith("FMEAUpdateUtility.exe FMEA Executive", Started(() => Ui.Click(main, "checkForUpdateToolStripMenuItem_Click")));
            }
            finally
            {
                setup.ApplicationBase = appBase;
                // The class shares one database, so later tests need the original password back.
                Call(Db(), "updatePassword", "Administrator", "symphony");
            }

            // The About window gets closed by the answer.
            Assert.Equal(new[] { "frmAbout" }, Drive(() => Ui.Click(main, "aboutMenu_Click"), (Action<Form>)(f => f.Close())));
            // The connection window's fields are read in Network mode.
            Set("LicenseMode", "Network");
            MDIFmea.iniObj.IniWriteValue("IPAddress", "ip_address", "127.0.0.1");
            MDIFmea.iniObj.IniWriteValue("PortNo", "port_no", "8085");
            MDIFmea.iniObj.IniWriteValue("serverdetails", "catalog", "FMEATest");
            // The ini file holds the password base64-encoded, and the window shows it decoded.
            MDIFmea.iniObj.IniWriteValue("serverdetails", "password", SqlModule.SqlDBModule.base64Encode("secret"));
            string shown = "";
            Drive(() => Ui.Click(main, "connectionDetailsToolStripMenuItem_Click"), (Action<Form>)(f =>
            {
                // Joins only the boxes that are visible.
                shown = string.Join(" ", new[] { "txt_type", "txt_ipadd", "txt_portno", "txt_catalog", "txt_password" }.Select(t => Field<TextBox>(f, t)).Where(t => t.Visible).Select(t => t.Text));
                f.Close();
            }));
            // Restored before the assertion, so a failed comparison does not leave Network mode
            // for later tests.
            Set("LicenseMode", "StandAlone");
            // Access shows the type, address and port; SQL Server also shows the catalog and
            // password.
            Assert.Equal(database == "SqlDB" ? "Sql Server Database 127.0.0.1 8085 FMEATest secret" : "Ms-Access Database 127.0.0.1 8085", shown);

            frmHomePage home = Home(main);
            // Cascade makes the home page narrower than the MDI client area.
            Ui.Click(main, "cascadeToolStripMenuItem_Click");
            Assert.True(home.Width < main.Controls.OfType<MdiClient>().Single().ClientSize.Width);
            // The menu opens the new FMEA form, and Drive cancels it.
            Assert.Equal(new[] { "frmNewFMEA" }, Drive(() => Ui.Click(main, "newProcessFMEA_Click")));
        }

        /// <summary>Runs start and returns the command line of the one process it started, then ends that process.</summary>
        static string Started(Action start)
        {
            // The IDs of the processes running before start.
            var before = new HashSet<int>(System.Diagnostics.Process.GetProcesses().Select(p => p.Id));
            start();
            // Gives the child process 500 ms to appear.
            System.Threading.Thread.Sleep(500);
            string me = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
            // /proc/<id>/stat reads "pid (name) state ppid ...". Splitting on ')' and then on
            // spaces picks the parent ID; for example " S 4321 ..." gives 4321. Single requires
            // exactly one new child of this test process.
            System.Diagnostics.Process started = System.Diagnostics.Process.GetProcesses().Single(p => !before.Contains(p.Id) && File.Exists("/proc/" + p.Id + "/stat")
                && File.ReadAllText("/proc/" + p.Id + "/stat").Split(')')[1].Trim().Split(' ')[1] == me);
            // cmdline separates the arguments with NUL characters, which become spaces here.
            string command = File.ReadAllText("/proc/" + started.Id + "/cmdline").Replace('\0', ' ').Trim();
            // The child is ended, so it does not outlive the test.
            started.Kill();
            return command;
        }

        [Fact]
        public void DemoModeDisablesNewAndItsExitReleasesMyLocks()
        {
            int id = Fmea(Db(), "DM-1");
            // A lock for user 1 under this machine's user name, which the demo exit must release.
            Call(Db(), "InsertLockentry", id, 0, 1, DateTime.Now.ToString(), Environment.UserName);
            Set("DemoMode", true);
            var said = new List<string>();
            // Login in demo mode shows the demo message form once.
            MDIFmea main = Login(said: said);
            Assert.Equal(new[] { "frmDemoExpiredMessage" }, said);
            // Both New menu items and the home page's New Design button are disabled.
            Assert.False(main.newDesignFMEA.Enabled || main.newProcessFMEA.Enabled || Field<Button>(Home(main), "rbtn_newdesignfmea").Enabled);
            Assert.EndsWith("Demo Copy", Field<ToolStripStatusLabel>(main, "tssl_rightside").Text);
            // Exit asks to confirm, and Yes is the answer. The demo message form then shows again
            // and gets the default Cancel.
            Assert.Equal(new[] { "Do you want to Exit FMEA Exceutive?", "frmDemoExpiredMessage" }, Drive(() => Ui.Click(main, "tsExit_Click"), DialogResult.Yes));
            // The lock is gone after the demo exit.
            Assert.Equal(0, Rows(Db(), "Read_lock", id).Rows.Count);
        }

        [Fact]
        public void TheTeamRoleAndEditPrivilegeDecideDeleteAndViewOnly()
        {
            object db = Db();
            // member has user 1 on its team with role M and edit privilege 2. outside has no team
            // and edit privilege 1.
            int member = Fmea(db, "RP-M"), outside = Fmea(db, "RP-O");
            Call(db, "insertCoreTeam", member, 1, "M");
            Call(db, "insertEditPriviledgeDetails", member, 2);
            Call(db, "insertEditPriviledgeDetails", outside, 1);
            int eve = NewUser(db, "evetools", "Eve Tools");
            // Tools owned by another user with privilege 0.
            Tools(db, "eve", eve, 0);
            MDIFmea main = Login();
            frmHomePage home = Home(main);
            Pick(Field<DataGridView>(home, "dgvFMEA"), "dgv_FmeaID", member);
            // For the team member, the FMEA is view only and delete is disabled, while edit stays
            // enabled.
            Assert.True((bool)Get("PriviViewOnly") && !main.deleteFMEA.Enabled && main.editFMEA.Enabled);
            Pick(Field<DataGridView>(home, "dgvFMEA"), "dgv_FmeaID", outside);
            // The outside FMEA is also view only, and the home page's delete button is disabled.
            Assert.True((bool)Get("PriviViewOnly") && !Field<Button>(home, "rbtn_deletefmea").Enabled);

            DataGridView ftas = Field<DataGridView>(home, "dgv_DFMEAFTA");
            Pick(ftas, "toolname", "FT eve");
            // Deleting another owner's tree shows only this message, and the tree stays listed.
            Assert.Equal(new[] { "You do not have suffient privileges to delete 'FT eve'." }, Drive(() => Ui.Click(home, "deletedfta_Click")));
            Assert.Contains("FT eve", Col(ftas, "toolname"));
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ToolsWithAnApostropheInTheNameOpenWithTheirOwnIdFromTheHomePageAndTheFileMenu(string database)
        {
            Set("Database", database);
            // The name is stored with "__" and shown with an apostrophe. The tests pick by the
            // shown form.
            string suffix = "Pump__s " + database, shown = "Pump's " + database;
            Tools(Db(), suffix);
            // Maps each editor type to its name prefix, its File menu kind, and the ID the data
            // layer gives for that document.
            var tools = new Dictionary<string, string[]>
            {
                { "frmPDiagram", new[] { "PD", "PDiagram", Call(Db(), "getPID", "PD " + suffix).ToString() } },
                { "frmFTA", new[] { "FT", "FTA", Call(Db(), "Read_FEBMaster", "FT " + suffix, 1).ToString() } },
                { "frmETA", new[] { "ET", "ETA", Call(Db(), "Read_FEBMaster", "ET " + suffix, 2).ToString() } },
                { "frmPFC", new[] { "PF", "PFC", Call(Db(), "getPFID", "PF " + suffix).ToString() } },
                { "frmControlPlan", new[] { "CP", "ControlPlan", Call(Db(), "getCPID", "CP " + suffix).ToString() } },
            };
            // The id the opened editor works on (its Tag), after closing it.
            Func<Action, object[], string> opened = (open, answers) =>
            {
                // Stays null if the window is never read.
                string id = null;
                // The editor's Tag is the ID it works on.
                OpenedWindow(open, null, f => id = f.GetType().Name + " " + f.Tag, answers);
                return id;
            };
            MDIFmea main = Login();
            frmHomePage home = Home(main);
            var expected = new List<string>();
            var got = new List<string>();
            foreach (string[] tab in ToolTabs)
            {
                // The design and process tree tabs share one dictionary entry.
                string[] tool = tools[tab[4]];
                // Picked by the shown name with the apostrophe.
                Pick(Field<DataGridView>(home, tab[0]), "toolname", tool[0] + " " + shown);
                // Each open must land on the document's own ID.
                expected.Add(tab[2] + ": " + tab[4] + " " + tool[2]);
                got.Add(tab[2] + ": " + opened(() => Ui.Click(home, tab[2]), new object[0]));
            }
            foreach (KeyValuePair<string, string[]> tool in tools)
            {
                // One File menu opening per editor type.
                expected.Add("File Open " + tool.Value[1] + ": " + tool.Key + " " + tool.Value[2]);
                // In the picker, the combo box item with the shown name is selected.
                got.Add("File Open " + tool.Value[1] + ": " + opened(() => Ui.Click(main, "tSM_Open" + tool.Value[1] + "_Click"),
                    new object[] { (Action<Form>)(f => Field<ComboBox>(f, "cb_filename").SelectedItem = tool.Value[0] + " " + shown) }));
            }
            // The whole lists are compared, so a mismatch shows which opening went wrong.
            Assert.Equal(expected, got);
        }

        [Fact]
        public void AMemberOfAnOwnersOnlyFmeaHasNoDelete()
        {
            object db = Db();
            // The team member here has edit privilege 2, as in the view-only test.
            int member = Fmea(db, "RP-D");
            Call(db, "insertCoreTeam", member, 1, "M");
            Call(db, "insertEditPriviledgeDetails", member, 2);
            MDIFmea main = Login();
            frmHomePage home = Home(main);
            Pick(Field<DataGridView>(home, "dgvFMEA"), "dgv_FmeaID", member);
            // Delete is disabled in the main menu, on the home page's button, and in its context
            // menu.
            Assert.False(main.deleteFMEA.Enabled);
            Assert.False(Field<Button>(home, "rbtn_deletefmea").Enabled);
            Assert.False(Field<ToolStripMenuItem>(home, "deletefmea").Enabled);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ATreeDeletedOnOneTabLeavesBothListsWhileTheOtherIsNarrowed(string database)
        {
            Set("Database", database);
            // One document per kind is kept, plus four sets of documents to delete.
            Tools(Db(), "kept " + database);
            // Each case deletes a different set, so no deleted name comes up twice.
            for (int i = 0; i < 4; i++) Tools(Db(), "gone" + i + " " + database);
            frmHomePage home = Home(Login());
            // Each tab's tree list, the other tab's list of the same trees, and its delete.
            string[][] cases =
            {
                new[] { "dgv_PFMEAFTA", "dgv_DFMEAFTA", "deletepfta_Click", "FT gone0 " },
                new[] { "dgv_PFMEAETA", "dgv_DFMEAETA", "deletepeta_Click", "ET gone1 " },
                new[] { "dgv_DFMEAFTA", "dgv_PFMEAFTA", "deletedfta_Click", "FT gone2 " },
                new[] { "dgv_DFMEAETA", "dgv_PFMEAETA", "deletedeta_Click", "ET gone3 " },
            };
            // Each case narrows the other tab with the "kept" search, then deletes on the first
            // tab.
            foreach (string[] c in cases)
            {
                // The search box belongs to the other tab's grid.
                string box = c[1].Replace("dgv_", "txt_") + "search", name = c[3] + database;
                Field<TextBox>(home, box).Text = "kept " + database;
                home.GetType().GetMethod(box + "_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(home, new object[] { null, new KeyPressEventArgs('\r') });
                // The other tab lists only the kept tree.
                Assert.Single(Field<DataGridView>(home, c[1]).Rows);
                Pick(Field<DataGridView>(home, c[0]), "toolname", name);
                // Only the confirmation is shown, and it gets Yes.
                Assert.Equal(new[] { "Are you sure you want to delete '" + name + "'?" }, Drive(() => Ui.Click(home, c[2]), DialogResult.Yes));
                Assert.DoesNotContain(name, Col(Field<DataGridView>(home, c[0]), "toolname"));
                // The deleted tree is gone from the narrowed list too.
                Assert.DoesNotContain(name, Col(Field<DataGridView>(home, c[1]), "toolname"));
            }
        }

        /// <summary>An FMEA whose first failure mode has a rated effect and one cause, and whose second has no effect, two
        /// causes and two actions on the first; the actions are for the given responsible member.</summary>
        static int BareSecondMode(object db, string no, int responsible)
        {
            // The number becomes the first column the report tests look at.
            int f = Fmea(db, no);
            Call(db, "insertNewItem", f, "Gearbox", 1, "10");
            Call(db, "insertNewFunc", (int)Call(db, "readNewItemID"), "Carry torque", 1);
            Call(db, "insertNewReq", (int)Call(db, "readNewFuncID"), "50 Nm", 1);
            int req = (int)Call(db, "readNewReqID");
            // The first failure mode has an empty fourth value.
            Call(db, "insertNewFM", req, "Seal leaks", 1, "");
            int rated = (int)Call(db, "readNewFMID");
            // The only effect in this FMEA belongs to the first mode.
            Call(db, "insertNewEffect", rated, "Oil on floor", 7, 1);
            Call(db, "insertNewCause", rated, "Hard seal", "Spec", 3, "Leak test", 2, 42, 1);
            // The first mode's one action, for the responsible member.
            Call(db, "insertNewAction", (int)Call(db, "readNewCauID"), f, rated, "Check seal", responsible, "2025/03/01", "Checked", "2025/04/01", 0, 0, 0, 0, 0, 1);
            Call(db, "insertNewFM", req, "Shaft breaks", 2, "");
            // The second mode gets causes but no effect.
            int bare = (int)Call(db, "readNewFMID");
            // The first cause, whose ID the two actions use.
            Call(db, "insertNewCause", bare, "Overload", "Limiter", 2, "Torque test", 3, 0, 1);
            int cause = (int)Call(db, "readNewCauID");
            // The second cause, with sequence 2 and no action.
            Call(db, "insertNewCause", bare, "Fatigue", "Life rating", 2, "Life test", 3, 0, 2);
            // Both actions hang on the first cause, with sequences 1 and 2.
            Call(db, "insertNewAction", cause, f, bare, "Fit limiter", responsible, "2025/03/01", "Fitted", "2025/04/01", 0, 0, 0, 0, 0, 1);
            Call(db, "insertNewAction", cause, f, bare, "Add alarm", responsible, "2025/03/01", "Added", "2025/04/01", 0, 0, 0, 0, 0, 2);
            return f;
        }

        /// <summary>
        /// The text of the viewer's one TextBox.
        /// </summary>
        static string ViewerText(Form f) { return ((frmstimulsoftReport)f).stiViewerControl1.Controls.OfType<TextBox>().Single().Text; }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void SpreadsheetViewRepeatsNoEffectOfAnEarlierFailureMode(string database)
        {
            Set("Database", database);
            object db = Db();
            // Responsible 0: these actions are given to no seeded user.
            int id = BareSecondMode(db, "PE-" + database, 0);
            frmHomePage home = Home(Login());
            Pick(Field<DataGridView>(home, "dgvFMEA"), "dgv_FmeaID", id);
            var reports = new List<string>();
            // The second action row repeats its own cause; the viewer merges repeated cells, so the cells are counted.
            var causes = new List<int>();
            Action<Form> read = f =>
            {
                reports.Add(ViewerText(f));
                // Counts the table cells whose text is "Overload".
                causes.Add(((frmstimulsoftReport)f).stiViewerControl1.Report.Pages[0].Components.OfType<Stimulsoft.Report.Components.Table.StiTable>().Single()
                    .Components.OfType<Stimulsoft.Report.Components.Table.StiTableCell>().Count(c => c.Text.Value == "Overload"));
                f.Close();
            };
            Drive(() => Ui.Click(home, "btnA3_Click"), read);
            Drive(() => Ui.Click(home, "btnA4_Click"), read);
            Assert.Equal(2, reports.Count);
            // Each report holds the cause once for each of its two action rows.
            Assert.Equal(new[] { 2, 2 }, causes);
            foreach (string text in reports)
            {
                Assert.Contains("Add alarm", text);
                // Splitting on the effect gives two parts, so "Oil on floor" occurs once: the
                // second mode does not repeat it.
                Assert.Equal(2, text.Split(new[] { "Oil on floor" }, StringSplitOptions.None).Length);
            }
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ExcelExportKeepsCausesWithoutEffectsAndNamesTheResponsible(string database)
        {
            Set("Database", database);
            object db = Db();
            // The responsible member whose name the export must show.
            int rita = NewUser(db, "rresp" + database, "Rita Resp");
            int id = BareSecondMode(db, "XE-" + database, rita);
            frmHomePage home = Home(Login());
            Pick(Field<DataGridView>(home, "dgvFMEA"), "dgv_FmeaID", id);
            // The opened file name is not checked here.
            string path = ExportToExcel(home, out _);
            var rows = new List<string>();
            using (FileStream file = File.OpenRead(path))
            {
                NPOI.SS.UserModel.ISheet sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(file).GetSheetAt(0);
                // From row 7, the first worksheet row, to the last row, reading columns 7, 13 and
                // 14. A missing row reads as empty strings.
                for (int r = 7; r <= sheet.LastRowNum; r++)
                    rows.Add(string.Join("|", new[] { 7, 13, 14 }.Select(c => sheet.GetRow(r) == null ? "" : Convert.ToString(sheet.GetRow(r).GetCell(c)).Trim())));
            }
            File.Delete(path);
            // The current culture's short date, which is the form the export writes.
            string target = new DateTime(2025, 3, 1).ToShortDateString();
            // Column 14 holds the name, a line break, and the target date.
            Assert.Contains("Hard seal|Check seal|Rita Resp\n" + target, rows);
            Assert.Contains("Overload|Fit limiter|Rita Resp\n" + target, rows);
            // The second action's row leaves the cause cell empty.
            Assert.Contains("|Add alarm|Rita Resp\n" + target, rows);
            // The second cause has no action, but its row is kept.
            Assert.Contains("Fatigue||", rows);
        }

        [Fact]
        public void KeyboardSpreadSheetViewIsTheA4WorksheetAfterAnyReport()
        {
            // Runs on the Access data layer, which Dispose restores.
            int id = Sheet(Db(), "KS-1");
            frmHomePage home = Home(Login());
            DataGridView list = Field<DataGridView>(home, "dgvFMEA");
            Pick(list, "dgv_FmeaID", id);
            var lefts = new List<double>();
            Action<Form> read = f =>
            {
                // The report's one table.
                var table = ((frmstimulsoftReport)f).stiViewerControl1.Report.Pages[0].Components.OfType<Stimulsoft.Report.Components.Table.StiTable>().Single();
                var effect = table.Components.OfType<Stimulsoft.Report.Components.Table.StiTableCell>().FirstOrDefault(c => c.Text.Value == "Engine overheats\n\n");
                // Records -1 when no cell holds the effect text.
                lefts.Add(effect == null ? -1 : effect.Left);
                f.Close();
            };
            Action keyboard = () =>
            {
                // The Apps key on the list opens its context menu.
                home.GetType().GetMethod("dgvFMEA_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(home, new object[] { list, new KeyEventArgs(Keys.Apps) });
                // The context menu's spreadsheet item opens the report.
                ReportsTests.MenuItem("SpreadSheetView").PerformClick();
            };
            // The keyboard path runs once before any report and once after an A3 report.
            Drive(keyboard, read);
            Drive(() => Ui.Click(home, "btnA3_Click"), (Action<Form>)(f => f.Close()));
            Drive(keyboard, read);
            // Both runs place the effect cell at the same left edge, 2.6.
            Assert.Equal(new[] { 2.6, 2.6 }, lefts);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void LockMessagesShowTheHolderAndTheDocumentWithTheirApostrophes(string database)
        {
            Set("Database", database);
            object db = Db();
            // The suffix is stored with "__"; the shown form has the apostrophe.
            string suffix = "H4 Pump__s seal " + database, shown = "H4 Pump's seal " + database, now = DateTime.Now.ToString();
            // The FMEA the first lock is on.
            int fmea = Fmea(db, "T-110");
            Tools(db, suffix);
            // Dan holds the locks; his name and the documents' are stored with the quote as "__".
            int dan = NewUser(db, "h4dan" + database, "H4 Dan O__Brien");
            // The locks have second arguments 0, 5 and 1, for the FMEA, the parameter diagram and
            // the fault tree.
            Call(db, "InsertLockentry", fmea, 0, dan, now, "dan");
            Call(db, "InsertLockentry", (int)Call(db, "getPID", "PD " + suffix), 5, dan, now, "dan");
            Call(db, "InsertLockentry", (int)Call(db, "Read_FEBMaster", "FT " + suffix, 1), 1, dan, now, "dan");
            // Logs in as user 1, so every lock belongs to someone else.
            MDIFmea main = Login();
            frmHomePage home = Home(main);
            Pick(Field<DataGridView>(home, "dgvFMEA"), "dgv_FmeaID", fmea);
            home.rbtn_openeditfmea_Click(null, EventArgs.Empty);
            // The tree's message, for the FMEA opened from the home page.
            var said = new List<string> { Ui.OpenForms().OfType<frmFMEATree>().Single().message };
            foreach (string[] tool in new[] { new[] { "dgv_DFMEApdiag", "openpdiag_Click", "PD " }, new[] { "dgv_DFMEAFTA", "opendfta_Click", "FT " } })
            {
                Pick(Field<DataGridView>(home, tool[0]), "toolname", tool[2] + shown);
                // The messages shown while opening each tool go into said.
                OpenedWindow(() => Ui.Click(home, tool[1]), said, f => { });
            }
            // Releases the other user's locks before the assertion, so they do not reach later
            // tests.
            Call(db, "deletemasterlock", dan, "dan");
            // The holder's name and the document names are shown with apostrophes, and the FMEA
            // message gives the lock's short date.
            Assert.Equal(new[]
            {
                "Read only - FMEA being edited by H4 Dan O'Brien Since " + Convert.ToDateTime(now).ToShortDateString(),
                "This Parameter Diagram 'PD " + shown + "' is being edited by 'H4 Dan O'Brien'.\nOpening read only...",
                "This Fault Tree Analysis 'FT " + shown + "' is being edited by 'H4 Dan O'Brien'.\nOpening read only...",
            }, said);
        }
    }
}

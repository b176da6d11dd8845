/*
 * Drives the worksheet of one failure mode end to end against either database. Each test calls
 * Open first, which logs in, opens the FMEA tree and explores down to the worksheet, and sets the
 * shared fields db, fmea, fm and ws that every other helper reads. Rows are written directly
 * through the dynamic data layer and then rebound into the worksheet. The worksheet's handlers are
 * clicked while With answers the dialogs and message boxes they open, from a timer on the message
 * loop. Dispose resets the database setting and disposes every open form, so the next test starts
 * with none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FMEAWindows;
using Xunit;

namespace FMEA.Tests
{
    /// <summary>
    /// The worksheet of one failure mode (frmEffect_Cause: effects, causes, actions, attachments), reached the way
    /// the user reaches it: log in, open the FMEA's tree in the main window, Explore the node under a failure mode.
    /// The FMEA itself is made through the data layer of the chosen database.
    /// </summary>
    [Collection("data layer")]
    public class WorksheetTests : IDisposable
    {
        /// <summary>
        /// The application's settings object, reached by reflection and shared by every test in the
        /// process. Set and Get read and write its properties by name, so a misspelled name fails
        /// at run time with a null reference.
        /// </summary>
        static readonly object settings = typeof(frmLogin).Assembly.GetType("FMEAWindows.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// Either the Access or the SQL data module. Because it is dynamic, each call binds by name
        /// at run time, so one test body runs against both modules as long as they expose the same
        /// method names.
        /// </summary>
        dynamic db;
        /// <summary>
        /// Ids of the fixture FMEA and of its one failure mode, set by Open and passed to every
        /// data-layer call that reads or adds worksheet rows.
        /// </summary>
        int fmea, fm;
        /// <summary>
        /// The worksheet form that exploring the tree opened; the helpers rebind, select and click
        /// in its grids.
        /// </summary>
        frmEffect_Cause ws;

        static void Set(string name, object value) { settings.GetType().GetProperty(name).SetValue(settings, value); }
        static object Get(string name) { return settings.GetType().GetProperty(name).GetValue(settings); }

        /// <summary>A design FMEA Pump > Impeller > Move water > 10 l/min > No flow, its worksheet opened from the tree.</summary>
        void Open(string database = "AccessDB")
        {
            // An earlier Application.Exit leaves a quit on its way that would end the next dialog at once: take it in.
            for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            // All settings are written before the data module and the forms are made. UserID 1 is
            // the same user that NewFmea adds to the core team with role O.
            Set("Database", database);
            Set("UserID", 1);
            Set("DemoMode", false); Set("chkvieworeditclick", false); Set("PriviViewOnly", false);
            // The cast to object gives the conditional a common type. Any name other than
            // "AccessDB" selects the SQL module.
            db = database == "AccessDB" ? (object)new AccessModule.AccessDB() : new SqlModule.SqlDBModule();
            fmea = NewFmea("Pump", "No flow");
            // Walks the ids down from the FMEA by the names NewFmea gave them: item, function,
            // requirement, then failure mode. The result goes through ToString and int.Parse
            // because the dynamic call fixes no return type.
            fm = int.Parse(db.getFMID(db.getReqID(db.getFuncID(db.getItemID(fmea, "Impeller"), "Move water"), "10 l/min"), "No flow").ToString());
            Set("FmeaID", fmea.ToString());
            // The tree is made before login so that it can be parented to the main window that
            // login opens. Its FMEAID and Tag both carry the new id.
            frmFMEATree tree = new frmFMEATree(false) { FMEAID = fmea, Tag = fmea.ToString() };
            frmLogin login = new frmLogin(false);
            login.Show();
            login.txtUserName.Text = "symphony";
            login.txtPassword.Text = "symphony";
            // Login, showing the tree and Explore all run inside Say, so any message box they
            // raise is answered and its text collected. The assertion then requires that none was
            // shown.
            Assert.Empty(Say(() =>
            {
                Ui.Click(login, "btn_login_Click");
                // Single fails if login opened no main window or more than one, for example when
                // one from an earlier test survived Dispose.
                tree.MdiParent = Ui.OpenForms().OfType<MDIFmea>().Single();
                tree.Show();
                TreeView tv = Ui.Field<TreeView>(tree, "tvFMEA");
                // The last root node is taken as the newest FMEA. Four first-child steps lead down
                // from it to the node that Explore acts on.
                tv.SelectedNode = tv.Nodes.Cast<TreeNode>().Last().Nodes[0].Nodes[0].Nodes[0].Nodes[0];
                Ui.Click(tree, "tsbtnExplore_Click");
            }));
            // Single also checks that Explore opened exactly one worksheet.
            ws = Ui.OpenForms().OfType<frmEffect_Cause>().Single();
        }

        /// <summary>
        /// Builds the fixture FMEA: a header, a core-team entry for user 1 with role O, and a chain
        /// of item, function, requirement and failure mode. Each link reads back the id just
        /// inserted, so the inserts must stay in this order. The status defaults to not released;
        /// the related-failure-mode test passes "Released".
        /// </summary>
        int NewFmea(string name, string failureMode, string status = "Not Released")
        {
            db.insertHeaderDetails(name, name, "Design FMEA", "Cooling", DateTime.Today, DateTime.Today, "Team", "Me", "MY", status).ExecuteNonQuery();
            int id = db.readNewFmeaID();
            db.insertCoreTeam(id, 1, "O").ExecuteNonQuery();
            db.insertNewItem(id, "Impeller", 0, "").ExecuteNonQuery();
            db.insertNewFunc((int)db.readNewItemID(), "Move water", 0).ExecuteNonQuery();
            db.insertNewReq((int)db.readNewFuncID(), "10 l/min", 0).ExecuteNonQuery();
            db.insertNewFM((int)db.readNewReqID(), failureMode, 0, "- Select -").ExecuteNonQuery();
            // Closes the connection the data layer used for these commands before the forms touch
            // the database.
            db.CloseConnection();
            return id;
        }

        /// <summary>A user in the FMEA's core team (role M); returns the user id.</summary>
        int NewMember(string name, string email)
        {
            // The new user's id is read back by name, then the user joins this test's FMEA with
            // role M. Core-team members are what the action dialog offers as responsible persons.
            db.insertNewUser(name, "", "", email, name, "pw", name, "User").ExecuteNonQuery();
            int id = db.readUserID(name);
            db.insertCoreTeam(fmea, id, "M").ExecuteNonQuery();
            db.CloseConnection();
            return id;
        }

        /// <summary>A cause stored through the data layer with the worksheet rebound, its row selected.</summary>
        int NewCause(string text, int occurrence, int detection)
        {
            // The last argument is the display order (CauseOrActionAddedIsListedLast passes 0 and
            // then 1), and NewCause always passes 0.
            db.insertNewCause(fm, text, "", occurrence, "", detection, 0, 0).ExecuteNonQuery();
            int id = db.readNewCauseID(fm);
            db.CloseConnection();
            // The worksheet doesn't see rows written behind its back until CauseBindData rebinds
            // the grid. The new cause's row is then found by its Tag, which holds the cause id.
            ws.CauseBindData();
            Select(ws.dgvCauseAction.Rows.Cast<DataGridViewRow>().Single(r => r.Tag.ToString() == id.ToString()));
            return id;
        }

        void NewAction(int cause, string text, int order)
        {
            string none = db is SqlModule.SqlDBModule ? "1753/01/01" : "1001/01/01";   // the date each database stores for "no date"
            // order sets where the action is listed under its cause, which the ordering tests rely
            // on.
            db.insertNewAction(cause, fmea, fm, text, 0, none, "", none, 0, 0, 0, 0, 1, order).ExecuteNonQuery();
            db.CloseConnection();
        }

        /// <summary>
        /// Finds the single worksheet row whose cell in column equals value. Single throws when
        /// none or several match, so the texts a test uses must be distinct.
        /// </summary>
        DataGridViewRow Row(string column, string value)
        {
            return ws.dgvCauseAction.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells[column].Value) == value);
        }

        /// <summary>
        /// Setting a cell as current makes its row CurrentRow, which is the row the worksheet's
        /// edit, delete and move handlers act on.
        /// </summary>
        static void Select(DataGridViewRow row) { row.DataGridView.CurrentCell = row.Cells[1]; }

        /// <summary>
        /// Load reads the reader to its end into a new table. The connection is closed only
        /// afterwards, because the reader needs it open while loading.
        /// </summary>
        DataTable Rows(IDataReader dr)
        {
            DataTable t = new DataTable();
            t.Load(dr);
            db.CloseConnection();
            return t;
        }

        /// <summary>
        /// Runs action and answers what it opens: each time a dialog of type T shows, answer fills it in and closes
        /// it (n counts the showings of its type); message boxes get Yes or OK and their texts are returned.
        /// </summary>
        static List<string> With<T>(Action<T, int> answer, Action action) where T : Form
        {
            // Texts of the answered message boxes, in the order they were seen.
            List<string> said = new List<string>();
            // Forms that are already visible before the action runs go into shown, so they are
            // never answered as if the action had opened them.
            HashSet<Form> shown = new HashSet<Form>(Ui.OpenForms().Where(f => f.Visible));
            // Counts showings per dialog type. answer receives the count before this showing, so
            // the first dialog of a type sees n = 0 and the second sees n = 1.
            Dictionary<Type, int> count = new Dictionary<Type, int>();
            // Holds the first exception thrown by an answer; any later ones are dropped.
            Exception failed = null;
            // The timer ticks only while a message loop runs. During the action, that happens
            // inside the modal loops of the dialogs and message boxes it opens, every 50 ms.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Dropping forms that are now hidden lets the same form instance be answered again
                // if it is shown once more.
                shown.RemoveWhere(f => !f.Visible);
                foreach (Form f in Ui.OpenForms().Where(f => f.Visible).ToList())
                {
                    // A message box is recognised by its private msgbox_text field, which ordinary
                    // forms lack.
                    System.Reflection.FieldInfo text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    if (text != null)
                    {
                        said.Add((string)text.GetValue(f));
                        // YesNo boxes get Yes, so confirmations such as deletes go ahead. Boxes
                        // with any other buttons get OK.
                        f.DialogResult = Ui.Field<MessageBoxButtons>(f, "msgbox_buttons") == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                        f.Close();
                    }
                    else if (f is T && shown.Add(f))
                    {
                        // Answered from the message loop, not inside this tick, so that dialogs it opens are answered too.
                        int k;
                        // For example, at the third showing of a type, TryGetValue gives k = 2,
                        // the stored count becomes 3 and answer gets n = 2.
                        count[f.GetType()] = (count.TryGetValue(f.GetType(), out k) ? k : 0) + 1;
                        f.BeginInvoke(new Action(() =>
                        {
                            // If the answer throws, the dialog is cancelled and closed so that the
                            // action can return instead of waiting on a dialog nobody will answer.
                            try { answer((T)f, k); }
                            catch (Exception e) { failed = failed ?? e; f.DialogResult = DialogResult.Cancel; f.Close(); }
                        }));
                    }
                }
            };
            timer.Start();
            // An exception from the action is swallowed only when an answer has already failed,
            // because the answer's failure is the cause worth reporting.
            try { action(); }
            catch (Exception) when (failed != null) { }
            finally { timer.Dispose(); }
            // Rethrown after the timer is gone, with the answer's exception as the inner one, so a
            // failed assertion inside a dialog still fails the test.
            if (failed != null) throw new Exception("Answering a dialog failed", failed);
            return said;
        }

        /// <summary>
        /// Uses an empty answer: other forms stay open untouched, and only message boxes are
        /// answered and returned.
        /// </summary>
        static List<string> Say(Action action) { return With<Form>((f, n) => { }, action); }

        static void Invoke(object owner, string handler, EventArgs e)
        {
            // Unlike Ui.Click, this looks only at non-public methods and passes the caller's event
            // args, for handlers that read them (a key, a cell position). The sender is null.
            owner.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(owner, new object[] { null, e });
        }

        static T Private<T>(Type type, object owner, string name)
        {
            // The field is looked up on the given type rather than on owner's runtime type,
            // because reflection on a derived type doesn't return private fields declared by a
            // base class. The attachment test reads the file dialog's private controls this way.
            return (T)type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// PerformClick goes through the button the way a user click does and raises its Click
        /// event, instead of calling one named handler.
        /// </summary>
        static void Press(Form f, string button) { Ui.Field<Button>(f, button).PerformClick(); }

        public void Dispose()
        {
            // Puts the database setting back to Access for the tests that rely on Open's default.
            Set("Database", "AccessDB");
            // Disposing a home page whose FMEA list has rows runs its selection handler without a parent window.
            foreach (frmHomePage h in Ui.OpenForms().OfType<frmHomePage>())
                Ui.Field<DataGridView>(h, "dgvFMEA").Rows.Clear();
            // Iterates over a copy because disposing a form removes it from Application.OpenForms.
            foreach (Form f in Ui.OpenForms().ToList())
                f.Dispose();
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void EffectsWithSeverityAreAddedEditedAndDeleted(string database)
        {
            Open(database);
            // The first effect takes its severity (8) from the severity guidelines.
            With<Form>((f, n) =>
            {
                // Showings of the effect dialog: n 0 is the first add, which takes severity 8 from
                // the guidelines. n 1 is the second add, with severity 4. n 2 is the edit of row
                // 1, which renames it and sets severity 5.
                if (f is frmAdd_EditEffect)
                {
                    frmAdd_EditEffect e = (frmAdd_EditEffect)f;
                    e.txtEffectDesc.Text = n == 0 ? "Engine overheats" : n == 1 ? "Noise" : "Loud noise";
                    if (n == 0) Ui.Click(e, "btn_guidelines_Click"); else e.cmbEffSeverity.SelectedItem = n == 1 ? 4 : 5;
                    Press(e, "btn_Save");
                }
                else if (f is frmSeverityGuidelines)
                {
                    DataGridView g = Ui.Field<DataGridView>(f, "dgvSeverity");
                    g.CurrentCell = g.Rows.Cast<DataGridViewRow>().First(r => r.Cells["Rating"].Value.ToString() == "8").Cells["Rating"];
                    Press(f, "btn_assign");
                }
            }, () =>
            {
                Ui.Click(ws, "tsbtnAddEffect_Click");
                Ui.Click(ws, "tsbtnAddEffect_Click");
                // Row 1 is the second effect added, so the edit turns it into the effect that ends
                // with severity 5.
                ws.dgvEffect.CurrentCell = ws.dgvEffect.Rows[1].Cells[0];
                Ui.Click(ws, "tsbtnEditEffect_Click");
            });
            DataTable effects = Rows(db.readEffect(fm));
            Assert.Equal(new[] { "Engine overheats:8", "Loud noise:5" }, effects.Rows.Cast<DataRow>().Select(r => r["EffectDescription"] + ":" + r["EffSeverity"]));
            // The highest severity across the effects is max(8, 5) = 8.
            Assert.Equal(8, (int)db.getMaxSeverity(fm));

            ws.dgvEffect.CurrentCell = ws.dgvEffect.Rows[0].Cells[0];
            Assert.Contains("Are you sure you want to delete this Effect?", Say(() => Ui.Click(ws, "tsbtnDeleteEffect_Click")));
            // After row 0 (severity 8) is deleted only 5 is left, so the maximum drops to 5.
            Assert.Equal(5, (int)db.getMaxSeverity(fm));
            Assert.Single(ws.dgvEffect.Rows.Cast<DataGridViewRow>());
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void CauseRpnIsHighestSeverityTimesOccurrenceTimesDetection(string database)
        {
            Open(database);
            // Two effects with severities 5 and 8; the cause's RPN uses the higher one.
            db.insertNewEffect(fm, "Noise", 5, 0).ExecuteNonQuery();
            db.insertNewEffect(fm, "Engine overheats", 8, 1).ExecuteNonQuery();
            db.CloseConnection();
            With<frmAdd_EditCauseAction>((f, n) =>
            {
                // Showing 0 is the add; showing 1 is the edit, which changes only detection.
                if (n == 0)
                {
                    f.txtCauseDesc.Text = "Worn bearing";
                    f.txtPrevCtrl.Text = "Greasing plan";
                    f.txtDetectCtrl.Text = "Vibration check";
                    f.cmbCOccurance.SelectedItem = 4;
                    f.cmbCDetection.SelectedItem = 3;
                }
                else
                    f.cmbCDetection.SelectedItem = 2;
                Press(f, "btn_save");
            }, () =>
            {
                Ui.Click(ws, "tsbtnAddCause_Click");
                // Right after the add, the grid shows RPN = highest severity × occurrence ×
                // detection = 8 × 4 × 3 = 96.
                Assert.Equal("96", ws.dgvCauseAction.Rows[0].Cells["CCRPN"].Value.ToString());
                Select(ws.dgvCauseAction.Rows[0]);
                Ui.Click(ws, "tsbtnEditCause_Click");
            });
            DataTable causes = Rows(db.readCause(fm));
            DataRow cause = causes.Rows[0];
            // After the edit, detection is 2, so the stored RPN is 8 × 4 × 2 = 64 and the other
            // fields are unchanged.
            Assert.Equal("Worn bearing|Greasing plan|4|Vibration check|2|64", string.Join("|", cause["CauseDescription"], cause["PrevControl"], cause["Occurance"], cause["DetControl"], cause["Detection"], cause["RPN"]));

            Select(ws.dgvCauseAction.Rows[0]);
            Assert.Equal(new[] { "Are you sure you want to delete this Cause?" }, Say(() => Ui.Click(ws, "tsbtnDeleteCause_Click")));
            causes = Rows(db.readCause(fm));
            Assert.Equal(0, causes.Rows.Count);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ActionIsRecordedWithReRatingRevisedRpnAndStatus(string database)
        {
            Open(database);
            int ann = NewMember("Ann Lee", "ann@example.com");
            int cause = NewCause("Worn bearing", 4, 3);
            // Showing 0 records the action with revised ratings and status complete. Showing 1
            // edits it, checks the text was kept, and changes detection and status.
            Assert.Empty(With<frmAdd_EditCauseAction>((f, n) =>
            {
                if (n == 0)
                {
                    f.txtRecAct.Text = "Fit a sealed bearing";
                    f.cmbRespPerson.SelectedItem = "Ann Lee";
                    f.dtpTargetDate.Value = new DateTime(2025, 3, 31);
                    f.txtActionTaken.Text = "Sealed bearing fitted";
                    f.dtpActionDate.Value = new DateTime(2025, 4, 2);
                    f.cmbSeverity.SelectedItem = 6;
                    f.cmbOccurance.SelectedItem = "3";
                    f.cmbDetection.SelectedItem = "2";
                    f.rdbtnComplete.Checked = true;
                }
                else
                {
                    Assert.Equal("Fit a sealed bearing", f.txtRecAct.Text);
                    f.cmbDetection.SelectedItem = "1";
                    f.rdbtnActive.Checked = true;
                }
                Press(f, "btn_save");
            }, () =>
            {
                Ui.Click(ws, "tsbtnAddAction_Click");
                DataGridViewRow row = ws.dgvCauseAction.Rows[1];
                // The action's row sits directly under its cause. Its revised RPN is 6 × 3 × 2 =
                // 36.
                Assert.Equal("Ann Lee|36|Complete", string.Join("|", row.Cells["RespPerson"].Value, row.Cells["RPN"].Value, row.Cells["Status"].Value));
                Select(row);
                Ui.Click(ws, "tsbtnEditAction_Click");
            }));
            DataTable actions = Rows(db.readAction(cause));
            DataRow action = actions.Rows[0];
            // The responsible person is stored as the member's user id, not the name. After the
            // edit, the revised RPN is 6 × 3 × 1 = 18 and the completion status stored is 1.
            Assert.Equal("Fit a sealed bearing|" + ann + "|2025-03-31|Sealed bearing fitted|2025-04-02|6|3|1|18|1", string.Join("|", action["ReccActionDescription"], action["ResponsiblePerson"],
                Convert.ToDateTime(action["TargetDate"]).ToString("yyyy-MM-dd"), action["ActionTaken"], Convert.ToDateTime(action["ActionDate"]).ToString("yyyy-MM-dd"),
                action["Severity"], action["Occurance"], action["Detection"], action["RPN"], action["CompletionStatus"]));

            Select(ws.dgvCauseAction.Rows[1]);
            Assert.Equal(new[] { "Are you sure you want to delete this Action?" }, Say(() => Ui.Click(ws, "tsbtnDeleteAction_Click")));
            actions = Rows(db.readAction(cause));
            Assert.Equal(0, actions.Rows.Count);
        }

        [Fact]
        public void DialogsRefuseEmptyRequiredFields()
        {
            Open();
            // The context-menu key on the empty effect and cause grids shows no menu and does not fail.
            foreach (string grid in new[] { "dgvEffect", "dgvCauseAction" })
                ws.GetType().GetMethod(grid + "_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(ws, new object[] { null, new KeyEventArgs(Keys.Apps) });
            // The message each dialog must show when it is saved with a required field blank.
            const string blank = "Fields marked * should not be blank...";
            // Each dialog is saved once with its required field empty, then cancelled.
            Action<Form, int> saveThenCancel = (f, n) =>
            {
                if (n == 0) Press(f, f is frmAdd_EditEffect ? "btn_Save" : "btn_save");
                else Press(f, f is frmAdd_EditEffect ? "btn_Cancel" : "btn_cancel");
            };
            // Only the blank-field message may appear, once per dialog, and nothing may be stored.
            Assert.Equal(new[] { blank }, With<frmAdd_EditEffect>(saveThenCancel, () => Ui.Click(ws, "tsbtnAddEffect_Click")));
            Assert.Equal(new[] { blank }, With<frmAdd_EditCauseAction>(saveThenCancel, () => Ui.Click(ws, "tsbtnAddCause_Click")));
            // The action dialog needs a selected cause, so one is added through the data layer
            // first.
            int cause = NewCause("Worn bearing", 4, 3);
            Assert.Equal(new[] { blank }, With<frmAdd_EditCauseAction>(saveThenCancel, () => Ui.Click(ws, "tsbtnAddAction_Click")));
            DataTable effects = Rows(db.readEffect(fm)), causes = Rows(db.readCause(fm)), actions = Rows(db.readAction(cause));
            // Only the cause made directly exists, which shows that the three blank saves stored
            // nothing.
            Assert.Equal("0 1 0", effects.Rows.Count + " " + causes.Rows.Count + " " + actions.Rows.Count);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void AssignedActionIsMailedToTheResponsiblePerson(string database)
        {
            // Each run uses a fresh folder, where the sink writes the mails it receives.
            string folder = Path.Combine(Path.GetTempPath(), "fmea-mail-" + Guid.NewGuid().ToString("N"));
            // The sink is built with port 0, and its real port is read back from sink.Port for the
            // mail settings.
            using (SmtpSink.Sink sink = new SmtpSink.Sink(0, folder))
            {
                Open(database);
                // The admin e-mail settings name the sink.
                db.deletesmtpdtls().ExecuteNonQuery();
                // The earlier SMTP details are deleted first, so these, pointing at the local
                // sink, are the only ones.
                db.InsertSMTPDetails("127.0.0.1", sink.Port, "fmea", "secret", "fmea@example.com", "FMEA", false).ExecuteNonQuery();
                db.insertNewEffect(fm, "Engine overheats", 7, 0).ExecuteNonQuery();
                db.CloseConnection();
                // EffectBindData lets the worksheet see the directly inserted effect. Its severity
                // 7 is the highest severity the mail reports.
                ws.EffectBindData();
                NewMember("Bob Stone", "bob@example.com");
                NewCause("Blocked inlet", 5, 4);
                Assert.Empty(With<frmAdd_EditCauseAction>((f, n) =>
                {
                    f.txtRecAct.Text = "Add an inlet screen";
                    f.cmbRespPerson.SelectedItem = "Bob Stone";
                    Ui.Field<CheckBox>(f, "cb_sendmail").Checked = true;
                    Press(f, "btn_save");
                }, () => Ui.Click(ws, "tsbtnAddAction_Click")));
                // Single checks that exactly one mail was written.
                string mail = File.ReadAllText(Directory.GetFiles(folder).Single());
                Assert.Contains("To: bob@example.com\r\nSubject: A new task has been assigned to you", mail);
                // Severity 7 × occurrence 5 × detection 4 gives the RPN of 140 that the mail
                // reports.
                foreach (string row in new[] { "Item </td> <td width='70%'>Impeller<", "Failure Mode </td> <td width='70%'>No flow<", "Highest Severity </td> <td width='70%'>7<",
                    "RPN </td> <td width='70%'>140<", "Recommended Action </td> <td width='70%'>Add an inlet screen<" })
                    Assert.Contains(row, mail);
            }
            // The folder is deleted only after the sink is disposed.
            Directory.Delete(folder, true);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void RatingsArePickedFromTheEnabledScaleThroughTheGuidelines(string database)
        {
            Open(database);
            DataTable scale = Rows(db.readDesignOccurrence());
            DataRow ten = scale.Select("Rank = 10")[0];
            // Rewrites the rank-10 row with its own text columns and changes only the enabled
            // flag. The finally below re-enables it, so later tests see the full scale.
            Func<string, int> rank10 = yn => db.updateDesignOccurrence(ten[1].ToString(), ten[2].ToString(), ten[3].ToString(), yn, 10).ExecuteNonQuery();
            rank10("false");
            try
            {
                With<Form>((f, n) =>
                {
                    frmAdd_EditCauseAction c = f as frmAdd_EditCauseAction;
                    if (c != null)
                    {
                        // With rank 10 disabled, the cause's occurrence list offers 1 to 9 after
                        // the placeholder.
                        Assert.Equal("- Select -,1,2,3,4,5,6,7,8,9", string.Join(",", c.cmbCOccurance.Items.Cast<object>()));
                        c.txtCauseDesc.Text = "Worn bearing";
                        Ui.Click(c, "btn_guidelines_Click");
                        // The action's rating 10, picked before the scale is read, is not kept where the scale lacks it.
                        c.cmbOccurance.SelectedItem = "10";
                        Ui.Click(c, "btn_actionguidelines_Click");
                        // The action's occurrence becomes 6, the rank picked in the guidelines.
                        Assert.Equal("6", c.cmbOccurance.SelectedItem.ToString());
                        Press(c, "btn_save");

                    }
                    else if (f is frmOcc_DetGuidelines)
                    {
                        DataGridView occ = Ui.Field<DataGridView>(f, "dgvOccurrence"), det = Ui.Field<DataGridView>(f, "dgvDetection");
                        // Nine rows, because the disabled rank 10 is not listed.
                        Assert.Equal(9, occ.Rows.Count);
                        // Both the cause's and the action's guideline showings land here, so both
                        // get occurrence 6 and detection 2.
                        occ.CurrentCell = occ.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["Rank"].Value.ToString() == "6").Cells["Rank"];
                        det.CurrentCell = det.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["Rating"].Value.ToString() == "2").Cells["Rating"];
                        Press(f, "btn_assignboth");
                    }
                }, () => Ui.Click(ws, "tsbtnAddCause_Click"));
            }
            finally { rank10("true"); db.CloseConnection(); }
            // The cause stored the ratings assigned from the guidelines.
            DataTable causes = Rows(db.readCause(fm));
            Assert.Equal("6 2", causes.Rows[0]["Occurance"] + " " + causes.Rows[0]["Detection"]);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void CoreTeamChosenInTheActionDialogOffersItsMembers(string database)
        {
            Open(database);
            // A user who exists but is not on this FMEA's core team.
            db.insertNewUser("Carl Diaz", "", "", "carl@example.com", "carl", "pw", "Carl Diaz", "User").ExecuteNonQuery();
            db.CloseConnection();
            NewCause("Worn bearing", 4, 3);
            List<string> offered = null;
            With<Form>((f, n) =>
            {
                frmAdd_EditCauseAction c = f as frmAdd_EditCauseAction;
                if (c != null)
                {
                    // Before the team changes, that user is not offered.
                    Assert.DoesNotContain("Carl Diaz", c.cmbRespPerson.Items.Cast<object>());
                    Ui.Click(c, "btn_coreteam_Click");
                    offered = c.cmbRespPerson.Items.Cast<object>().Select(o => o.ToString()).ToList();
                    Press(c, "btn_cancel");
                }
                else if (f is frmAssignCoreTeam)
                {
                    DataGridViewRow carl = Ui.Field<DataGridView>(f, "dgvUsers").Rows.Cast<DataGridViewRow>().Single(r => r.Cells["colName"].Value.ToString() == "Carl Diaz");
                    // Ticking the member box and saving adds the user to the core team; closing
                    // returns to the action dialog.
                    carl.Cells["colMember"].Value = true;
                    Ui.Click(f, "btn_save_Click");
                    Press(f, "btn_close");
                }
            }, () => Ui.Click(ws, "tsbtnAddAction_Click"));
            // After the placeholder, the list offers only core-team members, now including the new
            // user.
            Assert.Equal(new[] { "- Select -", "Administrator", "Carl Diaz" }, offered);
            DataTable team = Rows(db.readCoreTeam(fmea));
            // The team dialog adds the user with role M.
            Assert.Equal("M", team.Select("DisplayName = 'Carl Diaz'")[0]["Role"]);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void EffectsCausesAndActionsKeepTheOrderTheyAreMovedTo(string database)
        {
            Open(database);
            // Two effects with display orders 0 and 1.
            db.insertNewEffect(fm, "Noise", 4, 0).ExecuteNonQuery();
            db.insertNewEffect(fm, "Leak", 6, 1).ExecuteNonQuery();
            int dirt = NewCause("Dirt", 3, 3);
            NewAction(dirt, "Filter", 0);
            NewAction(dirt, "Flush", 1);
            NewCause("Wear", 2, 2);
            ws.EffectBindData();
            ws.dgvEffect.CurrentCell = ws.dgvEffect.Rows[0].Cells[0];
            // Moving the first effect down gives Leak then Noise.
            Ui.Click(ws, "tsb_movedowneffect_Click");
            // The current row is Wear, selected by the last NewCause, so moving it up puts it
            // above Dirt.
            Ui.Click(ws, "tsb_moveupcause_Click");
            Select(Row("RecAction", "Flush"));
            // The same move-up button moves an action among its cause's actions, so Flush goes
            // above Filter.
            Ui.Click(ws, "tsb_moveupcause_Click");
            DataTable effects = Rows(db.readEffect(fm)), causes = Rows(db.readCause(fm)), actions = Rows(db.readAction(dirt));
            Assert.Equal("Leak Noise / Wear Dirt / Flush Filter", string.Join(" ", effects.Rows.Cast<DataRow>().Select(r => r["EffectDescription"])) + " / " +
                string.Join(" ", causes.Rows.Cast<DataRow>().Select(r => r["CauseDescription"])) + " / " + string.Join(" ", actions.Rows.Cast<DataRow>().Select(r => r["ReccActionDescription"])));
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void DeletingACauseOrTheFmeaLeavesNothingOfItToFind(string database)
        {
            Open(database);
            // A cause with one action; NewCause leaves the cause's row selected for the delete.
            NewAction(NewCause("Sand in the intake", 5, 4), "Fit an intake strainer", 0);
            Assert.Equal(new[] { "Are you sure you want to delete this Cause?" }, Say(() => Ui.Click(ws, "tsbtnDeleteCause_Click")));
            // No action of the FMEA is left, so deleting the cause took its actions with it.
            Assert.Equal(0, Rows(db.readActionFMEA(fmea)).Rows.Count);

            db.insertNewEffect(fm, "Pump runs dry", 7, 0).ExecuteNonQuery();
            NewAction(NewCause("Inlet hose kinked", 4, 4), "Reroute the hose", 0);
            // Deletes the whole FMEA after an effect, a cause and an action were added under it.
            db.deleteFMEA(fmea).ExecuteNonQuery();
            // Every fixture FMEA has a "No flow" failure mode, so that search is filtered to this
            // FMEA's id. The other searches use texts made only here.
            Assert.Equal("0 0 0 0", string.Join(" ", Rows(db.advSearchForFM("No flow")).Select("FailureModeID = " + fm).Length, Rows(db.advSearchForEff("Pump runs dry")).Rows.Count,
                Rows(db.advSearchForCau("Inlet hose kinked")).Rows.Count, Rows(db.advSearchForAct("Reroute the hose")).Rows.Count));
        }

        [Fact]
        public void ActionsOfACauseExpandAndCollapse()
        {
            Open();
            NewAction(NewCause("Dirt", 3, 3), "Filter", 0);
            NewAction(NewCause("Wear", 2, 2), "Grease", 0);
            ws.CauseBindData();
            // State of the second cause: the text of its expand button and whether its action's
            // row is visible.
            Func<string> state = () => Row("CauseDescription", "Wear").Cells["BtnPlusMinus"].Value + " " + Row("RecAction", "Grease").Visible;
            // The starting state: the first cause's action is shown, and the second cause's is
            // not.
            Assert.Equal("- True", Row("CauseDescription", "Dirt").Cells["BtnPlusMinus"].Value + " " + Row("RecAction", "Filter").Visible);
            Assert.Equal("+ False", state());
            // A click on column 0 of the second cause's row. Sending it twice toggles the state
            // back.
            DataGridViewCellEventArgs plus = new DataGridViewCellEventArgs(0, Row("CauseDescription", "Wear").Index);
            Invoke(ws, "dgvCauseAction_CellContentClick", plus);
            Assert.Equal("- True", state());
            Invoke(ws, "dgvCauseAction_CellContentClick", plus);
            Assert.Equal("+ False", state());
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void FailureModeAttachmentIsCheckedInOpenedAndDeleted(string database)
        {
            string root = Path.Combine(Path.GetTempPath(), "fmea-attach-" + Guid.NewGuid().ToString("N")), pool = Path.Combine(root, "pool"), source = Path.Combine(root, "pump drawing.txt");
            Directory.CreateDirectory(pool);
            File.WriteAllText(source, "drawing");
            // The desktop's opener, as the view button calls it: a script that notes what it was asked to open.
            File.WriteAllText(Path.Combine(root, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/opened\"\n");
            // The script must be executable to be run from PATH. WaitForExit makes sure chmod has
            // finished before the test goes on.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(root, "xdg-open")).WaitForExit();
            // PATH and the ini file's data pool path are saved and restored in finally, because
            // both outlast the test, in the process or on disk.
            string path = Environment.GetEnvironmentVariable("PATH"), datapool = frmAdminSettings.ini.IniReadValue("Info", "datapoolPath");
            // root goes first on PATH, so this script is found before any other of the same name.
            Environment.SetEnvironmentVariable("PATH", root + ":" + path);
            try
            {
                // The common data pool as the admin settings keep it: in the ini file (Access) or as a row (SqlDB).
                Open(database);
                frmAdminSettings.ini.IniWriteValue("Info", "datapoolPath", pool);
                if (database == "SqlDB")
                {
                    db.deletecommondatapool("commondatapool").ExecuteNonQuery();
                    db.insertcommondatapool("commondatapool", pool).ExecuteNonQuery();
                    db.CloseConnection();
                }
                With<Form>((f, n) =>
                {
                    // The file dialog shows as a form of this type, whose owner field holds the
                    // FileDialog.
                    if (f.GetType().Name == "DialogForm")
                    {
                        FileDialog d = Ui.Field<FileDialog>(f, "owner");
                        // Typing the path into the file-name box and pressing the open button
                        // picks the file the way a user would.
                        Private<ComboBox>(typeof(FileDialog), d, "fileNameComboBox").Text = source;
                        Private<Button>(typeof(FileDialog), d, "openSaveButton").PerformClick();
                    }
                    else if (f is frmCheckInDocs)
                    {
                        ((frmCheckInDocs)f).txtComments.Text = "Impeller drawing";
                        Press(f, "btn_Savecheckindoc");
                    }
                }, () => Ui.Click(ws, "btn_addattach_Click"));
                DataTable attached = Rows(db.readFMAttach(fmea, fm));
                Assert.Equal("pump drawing.txt Impeller drawing", attached.Rows[0]["FileName"] + " " + attached.Rows[0]["Narration"]);
                // The check-in copied the file, with its content, into the pool under its own
                // name.
                Assert.Equal("drawing", File.ReadAllText(Path.Combine(pool, "pump drawing.txt")));

                ws.lvFMAttach.Items[0].Selected = true;
                // View must show no message box. The script writes the path it was given to a file
                // named opened.
                Assert.Empty(Say(() => Ui.Click(ws, "btn_viewattach_Click")));
                string opened = Path.Combine(root, "opened");
                // The opener runs as its own process, so the file is polled for up to 50 × 100 ms
                // = 5 seconds.
                for (int i = 0; i < 50 && !File.Exists(opened); i++) System.Threading.Thread.Sleep(100);
                // The file opened is the pool's copy, not the source.
                Assert.Equal(Path.Combine(pool, "pump drawing.txt"), File.ReadAllText(opened).Trim());

                Assert.Equal(new[] { "Are you sure you want to delete this Attachment?" }, Say(() => Ui.Click(ws, "btn_deleteattach_Click")));
                attached = Rows(db.readFMAttach(fmea, fm));
                Assert.Equal(0, attached.Rows.Count);
                // Delete removes both the row and the pooled file.
                Assert.False(File.Exists(Path.Combine(pool, "pump drawing.txt")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                frmAdminSettings.ini.IniWriteValue("Info", "datapoolPath", datapool);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AiSuggestionShowsThePromptAndWhatTheServiceAnswers()
        {
            using (AiService.Service ai = new AiService.Service(0))
            {
                Open();
                // The worksheet reads the service URL from the settings; the old value is restored
                // in finally.
                object url = Get("AIServiceUrl");
                Set("AIServiceUrl", ai.Url);
                List<string> shown = new List<string>();
                try
                {
                    // Tab 0 holds effects and tab 1 causes, and the AI button builds a different
                    // prompt for each.
                    foreach (int tab in new[] { 0, 1 })
                    {
                        Ui.Field<TabControl>(ws, "tcEffectCause").SelectedIndex = tab;
                        With<frmAISuggestionEffects>((f, n) =>
                        {
                            Type form = typeof(frmAISuggestionEffects);
                            // The title, prompt and suggestions are joined with '|' and split
                            // again below, which relies on neither the title nor the prompt
                            // containing '|'.
                            shown.Add(f.Text + "|" + Private<TextBox>(form, f, "txt_prompt").Text + "|" + Private<TextBox>(form, f, "txt_suggestions").Text);
                            Private<Button>(form, f, "btn_close").PerformClick();
                        }, () => Ui.Click(ws, "btn_AISuggestion_Click"));
                    }
                }
                finally { Set("AIServiceUrl", url); }
                Assert.StartsWith("AI Suggestions - Effects|In the Design FMEA for current Item =>Impeller and Failure Mode => No flow, list top potential Effects", shown[0]);
                Assert.StartsWith("AI Suggestions - Causes and Actions|In the Design FMEA for current Item =>Impeller and Failure Mode => No flow, <<>> list top potential Causes", shown[1]);
                foreach (string s in shown)
                {
                    string[] parts = s.Split('|');
                    // The suggestions box holds the service's reply word for word. The reply
                    // repeats the prompt and its length, so this checks that the prompt sent
                    // equals the prompt shown.
                    Assert.Equal("Stand-in AI service, no model: no suggestions. Prompt received (" + parts[1].Length + " characters):\r\n" + parts[1], parts[2]);
                }
            }
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void BackReopensTheTreeWithTheLockAndClosingReleasesIt(string database)
        {
            Open(database);
            // The lock the home page took when the FMEA was opened.
            db.InsertLockentry(fmea, 0, 1, DateTime.Now.ToString(), "user").ExecuteNonQuery();
            db.CloseConnection();
            // Counts the locks on this FMEA, through Rows, which also closes the connection.
            Func<int> locks = () => { DataTable t = Rows(db.Read_Alllock(0, fmea)); return t.Rows.Count; };
            // Back must disposes the worksheet and reopen the tree for the same FMEA, keeping both
            // the lock and the FmeaID setting.
            Assert.Empty(Say(() => Ui.Click(ws, "btn_back_Click")));
            Assert.True(ws.IsDisposed);
            frmFMEATree tree = Ui.OpenForms().OfType<frmFMEATree>().Single();
            Assert.Equal(fmea, tree.FMEAID);
            Assert.Equal(1, locks());
            Assert.Equal(fmea.ToString(), Get("FmeaID"));

            TreeView tv = Ui.Field<TreeView>(tree, "tvFMEA");
            // The same path to the failure mode's node as in Open.
            tv.SelectedNode = tv.Nodes.Cast<TreeNode>().Last().Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Assert.Empty(Say(() => Ui.Click(tree, "tsbtnExplore_Click")));
            // Closing the worksheet, unlike Back, releases the lock and clears FmeaID.
            Ui.OpenForms().OfType<frmEffect_Cause>().Single().Close();
            Assert.Equal(0, locks());
            Assert.Equal("", Get("FmeaID"));
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void FailureModeOfAnotherFmeaIsRelated(string database)
        {
            Open(database);
            // A second FMEA, released, for the related-failure-mode dialog to offer.
            NewFmea("Gearbox", "Gear slips", "Released");
            With<frmRelatedFM>((f, n) =>
            {
                // Choosing that FMEA fills the grid with its failure modes.
                Ui.Field<ComboBox>(f, "cmbFMEA").SelectedItem = "Gearbox";
                f.dgvRelatedFM.CurrentCell = f.dgvRelatedFM.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["colFailureMode"].Value.ToString() == "Gear slips").Cells["colFailureMode"];
                f.txtNarration.Text = "Same bearing supplier";
                Press(f, "btn_SaveRelFM");
            }, () => Ui.Click(ws, "btn_relatedFM_Click"));
            DataTable related = Rows(db.readRelatedFMDetails(fmea));
            Assert.Equal("Gear slips|Same bearing supplier", related.Rows[0]["FailureModeDescription"] + "|" + related.Rows[0]["Narration"]);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ActionMailReachesAResponsiblePersonWithAnApostropheInTheName(string database)
        {
            string folder = Path.Combine(Path.GetTempPath(), "fmea-mail-" + Guid.NewGuid().ToString("N"));
            using (SmtpSink.Sink sink = new SmtpSink.Sink(0, folder))
            {
                Open(database);
                db.deletesmtpdtls().ExecuteNonQuery();
                db.InsertSMTPDetails("127.0.0.1", sink.Port, "fmea", "secret", "fmea@example.com", "FMEA", false).ExecuteNonQuery();
                db.CloseConnection();
                NewMember("Dan O__Brien", "dan@example.com");
                NewCause("Blocked inlet", 5, 4);
                // Each action is added and then edited with Send Mail, first an active one, then a complete one.
                foreach (string status in new[] { "Active", "Complete" })
                    foreach (string handler in new[] { "tsbtnAddAction_Click", "tsbtnEditAction_Click" })
                        With<frmAdd_EditCauseAction>((f, n) =>
                        {
                            // Only the add sets the text; the edit finds its row by that text.
                            if (handler == "tsbtnAddAction_Click") f.txtRecAct.Text = status + " screen";
                            f.cmbRespPerson.SelectedItem = "Dan O'Brien";
                            f.txtActionTaken.Text = "Screen fitted";
                            (status == "Active" ? f.rdbtnActive : f.rdbtnComplete).Checked = true;
                            Ui.Field<CheckBox>(f, "cb_sendmail").Checked = true;
                            Press(f, "btn_save");
                        }, () =>
                        {
                            if (handler == "tsbtnEditAction_Click") Select(Row("RecAction", status + " screen"));
                            Ui.Click(ws, handler);
                        });
                // Mail files are sorted by the number after their first five characters,
                // numerically so that 10 comes after 9. Mails to other recipients are dropped, and
                // the subject line is cut at its carriage return. Without the folder, the list is
                // empty and the comparison fails instead of throwing.
                var toDan = (Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0]).OrderBy(x => int.Parse(Path.GetFileNameWithoutExtension(x).Substring(5)))
                    .Select(File.ReadAllText).Where(m => m.Contains("To: dan@example.com\r\n")).Select(m => m.Substring(m.IndexOf("Subject: ") + 9).Split('\r')[0]);
                // Two mails per status, one from the add and one from the edit.
                Assert.Equal(new[] { "A new task has been assigned to you", "A new task has been assigned to you", "You have completed a task.", "You have completed a task." }, toDan);
            }
            Directory.Delete(folder, true);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ActionWithAnApostropheKeepsTheOrderItIsMovedTo(string database)
        {
            Open(database);
            int dirt = NewCause("Dirt", 3, 3);
            NewAction(dirt, "Filter", 0);
            NewAction(dirt, "Check operator__s gauge", 1);
            ws.CauseBindData();
            // Each action's text and DisplayOrder, in the order readAction returns them.
            Func<string> order = () => { DataTable t = Rows(db.readAction(dirt)); return string.Join(" ", t.Rows.Cast<DataRow>().Select(r => r["ReccActionDescription"] + "=" + r["DisplayOrder"])); };
            Select(Row("RecAction", "Check operator's gauge"));
            Ui.Click(ws, "tsb_moveupcause_Click");
            // Moving the second action up swaps the display orders 1 and 0.
            Assert.Equal("Check operator__s gauge=0 Filter=1", order());
            Select(Row("RecAction", "Check operator's gauge"));
            Ui.Click(ws, "tsb_movedowncause_Click");
            Assert.Equal("Filter=0 Check operator__s gauge=1", order());
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void CauseOrActionAddedIsListedLast(string database)
        {
            Open(database);
            // Dirt gets order 0, and its action uses the cause id read right after the insert.
            db.insertNewCause(fm, "Dirt", "", 3, "", 3, 0, 0).ExecuteNonQuery();
            NewAction(db.readNewCauseID(fm), "Filter", 0);
            // Wear gets order 1.
            db.insertNewCause(fm, "Wear", "", 2, "", 2, 0, 1).ExecuteNonQuery();
            db.CloseConnection();
            ws.CauseBindData();
            // The new cause is saved together with a recommended action text.
            Assert.Empty(With<frmAdd_EditCauseAction>((f, n) =>
            {
                f.txtCauseDesc.Text = "Sand";
                f.txtRecAct.Text = "Fit a strainer";
                Press(f, "btn_save");
            }, () => Ui.Click(ws, "tsbtnAddCause_Click")));
            DataTable causes = Rows(db.readCause(fm));
            // The new cause is listed after the two existing ones.
            Assert.Equal("Dirt Wear Sand", string.Join(" ", causes.Rows.Cast<DataRow>().Select(r => r["CauseDescription"])));

            // An action added to a cause that has one goes after it, and its row is the one selected.
            Select(Row("CauseDescription", "Sand"));
            Assert.Empty(With<frmAdd_EditCauseAction>((f, n) =>
            {
                f.txtRecAct.Text = "Flush the strainer";
                Press(f, "btn_save");
            }, () => Ui.Click(ws, "tsbtnAddAction_Click")));
            // causes.Rows[2] is the new cause, third in the order checked above.
            DataTable actions = Rows(db.readAction(Convert.ToInt32(causes.Rows[2]["CauseID"])));
            Assert.Equal("Fit a strainer Flush the strainer", string.Join(" ", actions.Rows.Cast<DataRow>().Select(r => r["ReccActionDescription"])));
            Assert.Equal("Flush the strainer", ws.dgvCauseAction.CurrentRow.Cells["RecAction"].Value);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void EditedActionKeepsItsResponsiblePersonAfterTheCoreTeamIsOpened(string database)
        {
            Open(database);
            int ann = NewMember("Ann Lee", "ann@example.com");
            // A responsible person no longer on the core team is kept too, as Edit Action keeps him when it opens.
            db.insertNewUser("H4 Raj Patel", "", "", "raj@example.com", "H4 Raj Patel", "pw", "H4 Raj Patel", "User").ExecuteNonQuery();
            int raj = db.readUserID("H4 Raj Patel");
            db.CloseConnection();
            int cause = NewCause("Worn bearing", 4, 3);
            string none = db is SqlModule.SqlDBModule ? "1753/01/01" : "1001/01/01";
            // The first action is assigned to the core-team member, the second to the user outside
            // the team.
            db.insertNewAction(cause, fmea, fm, "Fit a sealed bearing", ann, none, "", none, 0, 0, 0, 0, 1, 0).ExecuteNonQuery();
            db.insertNewAction(cause, fmea, fm, "Check the shaft", raj, none, "", none, 0, 0, 0, 0, 1, 1).ExecuteNonQuery();
            db.CloseConnection();
            ws.CauseBindData();
            foreach (string action in new[] { "Fit a sealed bearing", "Check the shaft" })
            {
                Select(Row("RecAction", action));
                Assert.Empty(With<Form>((f, n) =>
                {
                    if (f is frmAdd_EditCauseAction)
                    {
                        // Opens and closes the core-team dialog without changes, then saves the
                        // action.
                        Ui.Click(f, "btn_coreteam_Click");
                        Press(f, "btn_save");
                    }
                    else if (f is frmAssignCoreTeam)
                        Press(f, "btn_close");
                }, () => Ui.Click(ws, "tsbtnEditAction_Click")));
            }
            DataTable actions = Rows(db.readAction(cause));
            // Both actions keep the user id they had before the edit.
            Assert.Equal(ann + " " + raj, string.Join(" ", actions.Rows.Cast<DataRow>().Select(r => r["ResponsiblePerson"])));
        }
    }
}

/*
 * Tests of the main program's start-up: the activation form without a licence, the IniFile class
 * reading back what it wrote, and the login refusing a blank user name. The assembly attribute
 * turns off parallel runs for every test collection, which the shared database and the open-form
 * lookups rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FMEAWindows;
using Ini;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FMEA.Tests
{
    [Collection("data layer")]
    public class StartTests
    {
        [Fact]
        public void ActivationWithoutLicenceDisablesActivateAndDemoRefuses()
        {
            // Without a licence, the activate and copy buttons stay disabled and the machine field
            // shows the fixed text checked below.
            frmActivation form = new frmActivation(false);
            form.Show();
            Application.DoEvents();
            Assert.False(Ui.Field<Button>(form, "btn_activate").Enabled);
            Assert.False(Ui.Field<Button>(form, "btn_copy").Enabled);
            Assert.Equal("XXXXXXXXXXXX", Ui.Field<TextBox>(form, "txtMACAddress").Text);

            // Continuing in demo mode is refused with a message saying the program is not
            // installed properly.
            List<string> said = Ui.Run(() => Ui.Click(form, "btn_continuedemo_Click"));
            Assert.Contains(said, m => m.Contains("not installed properly"));
            Application.DoEvents(); // the handler's Application.Exit leaves a quit behind
            // The list is copied first, because closing forms changes the open list. Every form is
            // closed so later tests start without them.
            foreach (Form f in new List<Form>(Ui.OpenForms())) f.Close();
        }

        [Fact]
        public void IniFileReadsBackWhatItWroteWithoutCase()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            IniFile ini = new IniFile(path);
            // Writing the same key twice keeps the second value.
            ini.IniWriteValue("Info", "dbPath", @"C:\data\FMEAEx6.mdb");
            ini.IniWriteValue("Run", "Flag", "true");
            ini.IniWriteValue("Info", "dbPath", "second");
            // Section and key are matched without regard to case, and a new IniFile on the same
            // path reads the same file.
            Assert.Equal("second", ini.IniReadValue("INFO", "DBPATH"));
            Assert.Equal("true", new IniFile(path).IniReadValue("Run", "Flag"));
            // A missing key or section reads as an empty string.
            Assert.Equal("", ini.IniReadValue("Info", "missing"));
            Assert.Equal("", ini.IniReadValue("nosection", "Flag"));
            File.Delete(path);
        }

        [Fact]
        public void LoginRefusesAnEmptyUserName()
        {
            frmLogin login = new frmLogin(false);
            login.Show();
            // A name of spaces only counts as empty. The password is filled so that only the name
            // check can fail.
            login.txtUserName.Text = "  ";
            login.txtPassword.Text = "symphony";
            List<string> said = Ui.Run(() => Ui.Click(login, "btn_login_Click"));
            Assert.Equal(new[] { "Please enter the user name." }, said);
            Assert.True(login.Visible);
            // Hidden and disposed, so no later open-form lookup finds it.
            login.Hide();
            login.Dispose();
        }
    }
}

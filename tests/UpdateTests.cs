/*
 * Drives frmUpdate's own tick, update, force-close and cancel handlers against a local update
 * server process, and checks what they leave: the status label, the change list, the version of
 * LicenseDLL.dll, the log file and the extraction folder. xunit makes a new instance for every
 * test, so the constructor and Dispose bracket each one: the DLL's bytes are saved and written
 * back, the files an update writes are deleted, and the domain's base folder is set to dir and
 * then restored. A test that expects updates calls StartServer before Open, because Open runs the
 * check at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FMEAUpdateUtility;
using Xunit;

namespace FMEA.Tests
{
    /// <summary>
    /// U01–U03 through frmUpdate's own handlers against the update-server stand-in (stubs/UpdateServer), in the
    /// namespace stubs/UpdateServer/netns makes (tests/run runs the tests in it): there the code's host names are
    /// 127.0.0.1. The test folder plays the installed program; LicenseDLL.dll is put back afterwards.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../"));
        /// <summary>
        /// Always ends in '/', so the paths below are made by plain concatenation, the way
        /// frmUpdate appends names to the base folder.
        /// </summary>
        readonly string dir = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd('/') + "/";
        /// <summary>
        /// Unique per instance; handed to the server script, holds the runtime copy in the
        /// force-close test, and is deleted in Dispose.
        /// </summary>
        readonly string temp = Path.Combine(Path.GetTempPath(), "fmea-update-" + Guid.NewGuid().ToString("N"));
        readonly string appBase = AppDomain.CurrentDomain.BaseDirectory;
        readonly byte[] dll;
        Process server;

        public UpdateTests()
        {
            // Fails each test at construction when FMEA_NETNS is unset, before any file is read or
            // changed.
            Assert.True(Environment.GetEnvironmentVariable("FMEA_NETNS") != null, "run through tests/run (stubs/UpdateServer/netns)");
            // Saved before any test can replace the file; Dispose writes these bytes back so the
            // next test again starts from the older DLL.
            dll = File.ReadAllBytes(dir + "LicenseDLL.dll");
            // Under xunit on Mono the base folder lacks the closing '/' a program run has; frmUpdate appends names to it.
            Setup().ApplicationBase = dir;
        }

        static AppDomainSetup Setup()
        {
            // Reads the domain's non-public SetupInformationNoCopy through reflection; setting
            // ApplicationBase on the object it returns is how the constructor changes the base
            // folder and Dispose restores it.
            return (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(AppDomain.CurrentDomain);
        }

        void StartServer()
        {
            ProcessStartInfo info = new ProcessStartInfo("bash", "\"" + Root + "stubs/UpdateServer/update-server\" \"" + temp + "\" \"" + dir + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = info.RedirectStandardError = true;
            server = Process.Start(info);
            // Polls port 80 up to 150 times, 100 ms apart (about 15 seconds), returning on the
            // first connection that succeeds and giving up early if the script exits.
            for (int i = 0; i < 150 && !server.HasExited; i++)
            {
                try { new TcpClient("127.0.0.1", 80).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            // Standard error is read only once the process has exited, since ReadToEnd on a
            // running process waits for it to end.
            Assert.Fail("the update-server stand-in did not start: " + (server.HasExited ? server.StandardError.ReadToEnd() : "port 80 shut"));
        }

        frmUpdate Open()
        {
            frmUpdate form = new frmUpdate();
            form.Show();
            // Calling the tick handler directly runs the update check now instead of waiting for
            // the form's timer.
            form.timer1_Tick(null, EventArgs.Empty);
            return form;
        }

        [Fact]
        public void CheckFindsTheUpdate()
        {
            StartServer();
            frmUpdate form = Open();
            Assert.Equal("FMEA 2012 Updates are Available..", Ui.Field<Label>(form, "label1").Text);
            Assert.Equal(new object[] { "LicenseDLL.dll" }, form.Change_list.ToArray());
            Assert.True(Ui.Field<Button>(form, "btnUpdate").Enabled);
        }

        [Fact]
        public void CheckWithoutServerOrNetworkSaysSo()
        {
            // No server is started here, so the host names resolve but nothing answers, and the
            // form reports no updates rather than no connection.
            frmUpdate form = Open();
            Assert.Equal("No Updates are  Available..", Ui.Field<Label>(form, "label1").Text);
            form.Close();
            // No network: the run's hosts file without the code's host names.
            string hosts = "/etc/netns/" + Environment.GetEnvironmentVariable("FMEA_NETNS") + "/hosts", kept = File.ReadAllText(hosts);
            // With only localhost left the code's host names cannot resolve; the finally block
            // puts the file back even when Open throws.
            File.WriteAllText(hosts, "127.0.0.1 localhost\n");
            try { form = Open(); }
            finally { File.WriteAllText(hosts, kept); }
            Assert.Equal("No Internet Connection Available", Ui.Field<Label>(form, "label1").Text);
            Assert.False(Ui.Field<Button>(form, "btnUpdate").Enabled);
        }

        [Fact]
        public void UpdateReplacesTheOlderFileAndWritesTheLog()
        {
            StartServer();
            frmUpdate form = Open();
            Assert.Equal(new[] { "Update Successful" }, Ui.Run(() => form.btnUpdate_Click(null, EventArgs.Empty)));
            Assert.Equal("6.0.1.0", FileVersionInfo.GetVersionInfo(dir + "LicenseDLL.dll").FileVersion);
            Assert.EndsWith("LicenseDLL.dll\tSuccess", File.ReadAllText(dir + "logfile.txt").Trim());
            Assert.StartsWith("LicenseDLL.dll 6.0.1.0", Ui.Field<RichTextBox>(form, "rtb_update").Text);
            Assert.False(Directory.Exists(dir + "Extraction"));
        }

        [Fact]
        public void ForceCloseEndsTheMainProgramThenUpdatesAndCancelCloses()
        {
            StartServer();
            // Mono shows "mono X.exe" to other processes as mono-sgen; a copy of the runtime named FMEAExe6 gives the
            // main program its own process name, as on Windows. Force Close reaches only the run's PID namespace.
            File.Copy("/usr/bin/mono-sgen", temp + "/FMEAExe6");
            // The main program runs under the renamed runtime copy, so the updater sees a process
            // of that name that it can find and end.
            Process main = Process.Start(new ProcessStartInfo(temp + "/FMEAExe6", "\"" + dir + "FMEAExe6.exe\"") { UseShellExecute = false });
            try
            {
                frmUpdate form = Open();
                List<string> said = Ui.Run(() => form.btnUpdate_Click(null, EventArgs.Empty));
                Assert.Contains("still running", said[0]);
                Assert.Equal(new[] { "Update Successful" }, Ui.Run(() => Ui.Click(form, "btn_forceclose_Click")));
                Assert.True(main.HasExited);
                Assert.Equal("6.0.1.0", FileVersionInfo.GetVersionInfo(dir + "LicenseDLL.dll").FileVersion);
                Ui.Click(form, "btnCancel_Click");
                Assert.True(form.IsDisposed);
            }
            finally
            {
                // Ends the main program if Force Close did not, so it cannot outlive the test.
                if (!main.HasExited) main.Kill();
            }
        }

        public void Dispose()
        {
            foreach (Form f in new List<Form>(Ui.OpenForms())) f.Close();
            if (server != null && !server.HasExited) { server.Kill(); server.WaitForExit(); }
            File.Delete(dir + "LicenseDLL.dll");
            File.WriteAllBytes(dir + "LicenseDLL.dll", dll);
            foreach (string f in new[] { "logfile.txt", "ClientUpdate.xml", "ServerUpdate.xml" }) File.Delete(dir + f);
            if (Directory.Exists(temp)) Directory.Delete(temp, true);
            Setup().ApplicationBase = appBase;
        }
    }
}

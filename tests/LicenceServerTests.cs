using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using FMEAWindows;
using FMEAWindows.Tests;
using SqlModule;
using Xunit;

namespace FMEA.Tests
{
    /// <summary>
    /// The network-licence start the way Program.Main takes it (FMEAEx6.ini names the server, then
    /// btnConnect_Click(null, null) and connectionComplete), against the licence server stand-in, which refuses.
    /// </summary>
    [Collection("data layer")]
    public class LicenceServerTests
    {
        readonly DataLayerFixture fixture;

        public LicenceServerTests(DataLayerFixture fixture) { this.fixture = fixture; }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Connects as Program does; returns the form and what the user was told. The client channel the form
        // registers is removed afterwards so the next connect can register it again.
        static frmNINInfo Connect(int port, List<string> said)
        {
            frmNINInfo.iniObj.IniWriteValue("IPAddress", "ip_address", "127.0.0.1");
            frmNINInfo.iniObj.IniWriteValue("PortNo", "port_no", port.ToString());
            frmNINInfo form = new frmNINInfo();
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += delegate
            {
                foreach (Form f in new List<Form>(Ui.OpenForms()))
                    if (f is frmNautilusError && f.Visible) { said.Add(f.Controls[0].Text); f.Close(); }
            };
            closer.Start();
            try { said.AddRange(Ui.Run(() => form.btnConnect_Click(null, null))); }
            finally { closer.Dispose(); }
            Application.DoEvents(); // takes up the quit that the code's Application.Exit posted
            IChannel client = ChannelServices.GetChannel("tcp");
            if (client != null) ChannelServices.UnregisterChannel(client);
            return form;
        }

        [Fact]
        public void StandInRefusesAndNoConnectionIsMade()
        {
            int port = FreePort();
            var server = LicenseServer.Server.Start(port);
            List<string> said = new List<string>();
            try
            {
                Assert.False(Connect(port, said).connectionComplete);
            }
            finally { LicenseServer.Server.Stop(server); }
            Assert.Equal(new[] { "License File doesn't exist." }, said);
        }

        [Fact]
        public void NoServerShowsCannotConnect()
        {
            List<string> said = new List<string>();
            Assert.False(Connect(FreePort(), said).connectionComplete);
            Assert.Single(said);
            Assert.StartsWith("Cannot connect to the FMEA Executive licence server.", said[0]);
            frmNINInfo.server_closed = false;
        }

        [Fact]
        public void ServerDetailsOfTheFirstSqlRunAreWrittenAndUsed()
        {
            Ini.IniFile ini = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");
            ini.IniWriteValue("serverdetails", "datasource", "");
            ini.IniWriteValue("serverdetails", "catalog", "");
            frmServerDetails form = new frmServerDetails();
            form.Show();
            Ui.Field<TextBox>(form, "txt_datasource").Text = fixture.ServerFolder;
            Ui.Field<TextBox>(form, "txt_catalog").Text = "FMEATest";
            Ui.Field<TextBox>(form, "txt_userid").Text = "sa";
            Ui.Field<TextBox>(form, "txt_password").Text = "secret";
            Assert.Empty(Ui.Run(() => Ui.Click(form, "btn_ok_Click")));
            Assert.Equal(DialogResult.OK, form.DialogResult);

            // What Program reads on the next start: details present, so the form is skipped.
            Assert.Equal(fixture.ServerFolder, ini.IniReadValue("serverdetails", "datasource"));
            Assert.Equal("FMEATest", ini.IniReadValue("serverdetails", "catalog"));
            Assert.Equal("secret", SqlDBModule.readpassword());
            Assert.Contains("Initial Catalog=FMEATest", SqlDBModule.connstring);
            Assert.Equal(1, new SqlDBModule().chk_tblCompanyLogo_Isexists());
        }
    }
}

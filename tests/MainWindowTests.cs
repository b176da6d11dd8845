using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FMEAWindows;
using Xunit;

namespace FMEA.Tests
{
    [Collection("data layer")]
    public class MainWindowTests
    {
        [Fact]
        public void LoginOpensMainWindowWithHomePage()
        {
            frmLogin login = new frmLogin(false);
            login.Show();
            login.txtUserName.Text = "SYMPHONY";
            login.txtPassword.Text = "symphony";
            List<string> said = Ui.Run(() => { Ui.Click(login, "btn_login_Click"); Application.DoEvents(); });
            MDIFmea main = Ui.OpenForms().OfType<MDIFmea>().Single();
            Assert.Empty(said);
            Assert.False(login.Visible);
            Assert.Contains(main.MdiChildren, f => f is frmHomePage);
            foreach (Form f in Ui.OpenForms().ToList()) f.Dispose();
        }
    }
}

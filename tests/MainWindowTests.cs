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
        public void LoginOpensMainWindowWithHomePageListingTheFmeas()
        {
            AccessModule.AccessDB con = new AccessModule.AccessDB();
            con.insertHeaderDetails("MW-1", "Main window pump", "Design FMEA", "Cooling", System.DateTime.Now, System.DateTime.Now,
                "Design team", "A. Writer", "MY2025", "Released").ExecuteNonQuery();
            con.CloseConnection();
            frmLogin login = new frmLogin(false);
            login.Show();
            login.txtUserName.Text = "SYMPHONY";
            login.txtPassword.Text = "symphony";
            List<string> said = Ui.Run(() => { Ui.Click(login, "btn_login_Click"); Application.DoEvents(); });
            MDIFmea main = Ui.OpenForms().OfType<MDIFmea>().Single();
            Assert.Empty(said);
            Assert.False(login.Visible);
            frmHomePage home = main.MdiChildren.OfType<frmHomePage>().Single();
            Assert.True(main.Controls.OfType<MdiClient>().Single().Height > home.Height / 2);
            DataGridView list = Ui.Field<DataGridView>(home, "dgvFMEA");
            Assert.Contains(list.Rows.Cast<DataGridViewRow>(), r => r.Cells.Cast<DataGridViewCell>().Any(c => "MW-1".Equals(c.Value)));
            foreach (Form f in Ui.OpenForms().ToList()) f.Dispose();
        }
    }
}

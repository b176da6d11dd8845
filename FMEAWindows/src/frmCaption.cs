using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Asks the name (and shows the creator) of a diagram being saved or copied. On OK the name
    /// goes to the static Diagramname of the tool named by the caller's title, the creator id to
    /// its creator where the tool has one, and Settings.flag is set: the callers read those.
    /// </summary>
    public partial class frmCaption : Form
    {
        public frmCaption()
        {
            InitializeComponent();
        }

        private void frmCaption_Load(object sender, EventArgs e)
        {
            // A copy is prefilled with the stored creator id; a new diagram is made by the user.
            if (txt_creator.Text == "")
                txt_creator.Text = Properties.Settings.Default.DisplayName;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            string name = txt_name.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("Name should not be blank.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int creator;
            if (!int.TryParse(txt_creator.Text, out creator))
                creator = Properties.Settings.Default.UserID;
            switch (this.Text)
            {
                case "Fault Tree Analysis": frmFTA.Diagramname = name; frmFTA.creator = creator; break;
                case "Event Tree Analysis": frmETA.Diagramname = name; frmETA.creator = creator; break;
                case "Parameter Diagram": frmPDiagram.Diagramname = name; break;
                case "Process Flow Chart": frmPFC.Diagramname = name; break;
                case "Control Plan": frmControlPlan.Diagramname = name; break;
            }
            Properties.Settings.Default.flag = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

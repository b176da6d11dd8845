/*
 * Builds a fixed message dialog entirely in code, with a two-line label and an OK button. The
 * button's DialogResult closes a modally shown dialog with OK, and AcceptButton lets Enter do the
 * same. The form holds no state beyond its two controls.
 */
using System;
using System.Windows.Forms;

namespace FMEAWindows
{
    /// <summary>
    /// Shown by frmNINInfo when the licence server cannot be reached.
    /// </summary>
    public class frmNautilusError : Form
    {
        private Label lbl_message;
        private Button btn_ok;

        public frmNautilusError()
        {
            lbl_message = new Label();
            btn_ok = new Button();
            lbl_message.Location = new System.Drawing.Point(20, 20);
            // The label is 45 high so both lines of the message, split by the newline, fit inside
            // it.
            lbl_message.Size = new System.Drawing.Size(340, 45);
            lbl_message.Text = "Cannot connect to the FMEA Executive licence server.\nPlease check that the server is running and the IP address and port are right.";
            btn_ok.Location = new System.Drawing.Point(285, 75);
            btn_ok.Size = new System.Drawing.Size(75, 23);
            btn_ok.Text = "OK";
            btn_ok.DialogResult = DialogResult.OK;
            AcceptButton = btn_ok;
            ClientSize = new System.Drawing.Size(380, 110);
            Controls.Add(lbl_message);
            Controls.Add(btn_ok);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FMEA Executive";
        }
    }
}

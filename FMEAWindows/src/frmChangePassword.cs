/*
 * Lets the signed-in user replace their password: the old entry is checked against the password
 * stored under the display name from the application settings, and the new one is written only
 * when both new entries are non-empty and equal. The Database setting picks the store: "AccessDB"
 * goes through the AccessDB instance and "SqlDB" through SqlDBModule, and any other value makes
 * Save do nothing. Each lookup and update is followed by CloseConnection on the object that served
 * it, and the form closes itself only after a successful update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SqlModule;
using AccessModule;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{
    /// <summary>
    /// Dialog whose work all happens in btn_saveCP_Click; Cancel closes it through CancelButton and
    /// the Cancel DialogResult set in InitializeComponent.
    /// </summary>
    public class frmChangePassword : Form
    {
        /// <summary>
        /// Created for every instance, though it is reached only when the Database setting is
        /// "SqlDB".
        /// </summary>
        SqlDBModule sqlcon = new SqlDBModule();
        /// <summary>
        /// Assigned in the constructor before any click can happen; used only on the "AccessDB"
        /// path.
        /// </summary>
        AccessDB con;

        public bool IscloudLogin;
        
        private Label lblErrMsg;
        private Label lblStar;
        private Label lblStarOldPassword;
        private Label lblOldPassword;
        public TextBox txtOldPassword;
        private Label lblStarNewPassword;
        private Label lblNewPassword;
        public TextBox txtNewPassword;
        private Label lblStarConfirmPassword;
        private Label lblConfirmPassword;
        public TextBox txtConfirmPassword;
        private Button btn_saveCP;
        private Button btn_cancel;

        /// <summary>
        /// InitializeComponent runs first so the controls exist; IsCloud then picks the
        /// parameterless AccessDB constructor for false or the bool overload for true.
        /// </summary>
        public frmChangePassword(bool IsCloud)
        {
            //
            // Required for Windows Form Designer support
            //
           
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessDB();
            else if (IscloudLogin)
                con = new AccessDB(IscloudLogin);
        }

        private void rbtnSaveCP_Click(object sender, EventArgs e)
        {
         

        }

        /// <summary>
        /// Checks run in a fixed order for either store: stored password against the old entry,
        /// then emptiness of the new fields, then their equality, then the update. Example: old
        /// entry matches, new "abc", confirm "abd" gives the mismatch message; new "abc", confirm
        /// "abc" updates and closes.
        /// </summary>
        private void btn_saveCP_Click(object sender, EventArgs e)
        {
            // The display name keys both the lookup and the update, so the password changed is the
            // one stored under this name.
            string p = Properties.Settings.Default.DisplayName.ToString();
            string s = txtOldPassword.Text;
            string x = "";

            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr = con.getPassword(p);
                // Each row overwrites x, so with several rows the first column of the last row is
                // compared.
                while (dr.Read())
                    x = dr.GetValue(0).ToString();
                dr.Close();
                con.CloseConnection();
                if (s == x)
                {
                    if (txtNewPassword.Text == "" || txtConfirmPassword.Text == "")
                    {
                        MessageBox.Show("Please enter password...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtNewPassword.Focus();
                    }
                    else
                    {
                        if (txtNewPassword.Text != txtConfirmPassword.Text)
                        {
                            MessageBox.Show("Both passwords should match...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Clears the new and old entries but leaves the confirm box as typed,
                            // then puts the cursor in the new box.
                            txtNewPassword.Text = "";
                            txtOldPassword.Text = "";
                            txtNewPassword.Focus();
                        }
                        else
                        {
                            if (txtNewPassword.Text != "" && txtConfirmPassword.Text != "")
                            {
                                if (txtNewPassword.Text == txtConfirmPassword.Text)
                                {
                                    // The returned command runs here and the connection is closed
                                    // only after it, so the update has finished before the success
                                    // message and Close.
                                    OleDbCommand cmd = con.updatePassword(p, txtNewPassword.Text);
                                    cmd.ExecuteNonQuery();
                                    con.CloseConnection();
                                    MessageBox.Show("Password changed successfully...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    Close();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Only the old entry is cleared; the new and confirm entries are kept for the
                    // next try.
                    MessageBox.Show("Old password does not match...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtOldPassword.Text = "";
                    txtOldPassword.Focus();
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // Same sequence as the Access branch, with SqlDBModule returning SqlClient reader
                // and command types instead of OleDb ones.
                SqlDataReader dr = sqlcon.getPassword(p);
                while (dr.Read())
                    x = dr.GetValue(0).ToString();
                dr.Close();
                sqlcon.CloseConnection();
                if (s == x)
                {
                    if (txtNewPassword.Text == "" || txtConfirmPassword.Text == "")
                    {
                        MessageBox.Show("Please enter password...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtNewPassword.Focus();
                    }
                    else
                    {
                        if (txtNewPassword.Text != txtConfirmPassword.Text)
                        {
                            MessageBox.Show("Both passwords should match...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            txtNewPassword.Text = "";
                            txtOldPassword.Text = "";
                            txtNewPassword.Focus();
                        }
                        else
                        {
                            if (txtNewPassword.Text != "" && txtConfirmPassword.Text != "")
                            {
                                if (txtNewPassword.Text == txtConfirmPassword.Text)
                                {
                                    SqlCommand cmd = sqlcon.updatePassword(p, txtNewPassword.Text);
                                    cmd.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                    MessageBox.Show("Password changed successfully...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    Close();
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Old password does not match...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtOldPassword.Text = "";
                    txtOldPassword.Focus();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Disposes the designer container only when called through Dispose(); the base call then
        /// releases the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMEAWindows.frmChangePassword));
            this.lblErrMsg = new System.Windows.Forms.Label();
            this.lblStar = new System.Windows.Forms.Label();
            this.lblStarOldPassword = new System.Windows.Forms.Label();
            this.lblOldPassword = new System.Windows.Forms.Label();
            this.txtOldPassword = new System.Windows.Forms.TextBox();
            this.lblStarNewPassword = new System.Windows.Forms.Label();
            this.lblNewPassword = new System.Windows.Forms.Label();
            this.txtNewPassword = new System.Windows.Forms.TextBox();
            this.lblStarConfirmPassword = new System.Windows.Forms.Label();
            this.lblConfirmPassword = new System.Windows.Forms.Label();
            this.txtConfirmPassword = new System.Windows.Forms.TextBox();
            this.btn_saveCP = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblErrMsg
            // 
            this.lblErrMsg.AutoSize = true;
            this.lblErrMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrMsg.ForeColor = System.Drawing.Color.Black;
            this.lblErrMsg.Location = new System.Drawing.Point(24, 4);
            this.lblErrMsg.Name = "lblErrMsg";
            this.lblErrMsg.Size = new System.Drawing.Size(133, 13);
            this.lblErrMsg.TabIndex = 19;
            this.lblErrMsg.Text = "Indicates compulsory fields";
            // 
            // lblStar
            // 
            this.lblStar.AutoSize = true;
            this.lblStar.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar.ForeColor = System.Drawing.Color.Red;
            this.lblStar.Location = new System.Drawing.Point(10, 4);
            this.lblStar.Name = "lblStar";
            this.lblStar.Size = new System.Drawing.Size(16, 14);
            this.lblStar.TabIndex = 18;
            this.lblStar.Text = "*";
            // 
            // lblStarOldPassword
            // 
            this.lblStarOldPassword.AutoSize = true;
            this.lblStarOldPassword.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarOldPassword.ForeColor = System.Drawing.Color.Red;
            this.lblStarOldPassword.Location = new System.Drawing.Point(304, 36);
            this.lblStarOldPassword.Name = "lblStarOldPassword";
            this.lblStarOldPassword.Size = new System.Drawing.Size(16, 14);
            this.lblStarOldPassword.TabIndex = 22;
            this.lblStarOldPassword.Text = "*";
            // 
            // lblOldPassword
            // 
            this.lblOldPassword.AutoSize = true;
            this.lblOldPassword.Location = new System.Drawing.Point(10, 37);
            this.lblOldPassword.Name = "lblOldPassword";
            this.lblOldPassword.Size = new System.Drawing.Size(81, 13);
            this.lblOldPassword.TabIndex = 21;
            this.lblOldPassword.Text = "Old Password : ";
            // 
            // txtOldPassword
            // 
            this.txtOldPassword.Location = new System.Drawing.Point(119, 34);
            this.txtOldPassword.Name = "txtOldPassword";
            this.txtOldPassword.PasswordChar = '*';
            this.txtOldPassword.Size = new System.Drawing.Size(184, 20);
            this.txtOldPassword.TabIndex = 0;
            // 
            // lblStarNewPassword
            // 
            this.lblStarNewPassword.AutoSize = true;
            this.lblStarNewPassword.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarNewPassword.ForeColor = System.Drawing.Color.Red;
            this.lblStarNewPassword.Location = new System.Drawing.Point(304, 62);
            this.lblStarNewPassword.Name = "lblStarNewPassword";
            this.lblStarNewPassword.Size = new System.Drawing.Size(16, 14);
            this.lblStarNewPassword.TabIndex = 25;
            this.lblStarNewPassword.Text = "*";
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.AutoSize = true;
            this.lblNewPassword.Location = new System.Drawing.Point(10, 63);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Size = new System.Drawing.Size(87, 13);
            this.lblNewPassword.TabIndex = 24;
            this.lblNewPassword.Text = "New Password : ";
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.Location = new System.Drawing.Point(119, 60);
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.PasswordChar = '*';
            this.txtNewPassword.Size = new System.Drawing.Size(184, 20);
            this.txtNewPassword.TabIndex = 1;
            // 
            // lblStarConfirmPassword
            // 
            this.lblStarConfirmPassword.AutoSize = true;
            this.lblStarConfirmPassword.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarConfirmPassword.ForeColor = System.Drawing.Color.Red;
            this.lblStarConfirmPassword.Location = new System.Drawing.Point(304, 86);
            this.lblStarConfirmPassword.Name = "lblStarConfirmPassword";
            this.lblStarConfirmPassword.Size = new System.Drawing.Size(16, 14);
            this.lblStarConfirmPassword.TabIndex = 28;
            this.lblStarConfirmPassword.Text = "*";
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.AutoSize = true;
            this.lblConfirmPassword.Location = new System.Drawing.Point(10, 89);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new System.Drawing.Size(100, 13);
            this.lblConfirmPassword.TabIndex = 27;
            this.lblConfirmPassword.Text = "Confirm Password : ";
            // 
            // txtConfirmPassword
            // 
            this.txtConfirmPassword.Location = new System.Drawing.Point(119, 86);
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtConfirmPassword.Size = new System.Drawing.Size(184, 20);
            this.txtConfirmPassword.TabIndex = 2;
            // 
            // btn_saveCP
            // 
            this.btn_saveCP.Location = new System.Drawing.Point(124, 118);
            this.btn_saveCP.Name = "btn_saveCP";
            this.btn_saveCP.Size = new System.Drawing.Size(111, 23);
            this.btn_saveCP.TabIndex = 3;
            this.btn_saveCP.Text = "Change &Password";
            this.btn_saveCP.UseVisualStyleBackColor = true;
            this.btn_saveCP.Click += new System.EventHandler(this.btn_saveCP_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(242, 118);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 4;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            // 
            // frmChangePassword
            // 
            this.AcceptButton = this.btn_saveCP;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(326, 147);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_saveCP);
            this.Controls.Add(this.lblStarConfirmPassword);
            this.Controls.Add(this.lblConfirmPassword);
            this.Controls.Add(this.txtConfirmPassword);
            this.Controls.Add(this.lblStarNewPassword);
            this.Controls.Add(this.lblNewPassword);
            this.Controls.Add(this.txtNewPassword);
            this.Controls.Add(this.lblStarOldPassword);
            this.Controls.Add(this.lblOldPassword);
            this.Controls.Add(this.txtOldPassword);
            this.Controls.Add(this.lblErrMsg);
            this.Controls.Add(this.lblStar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangePassword";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

/*
 * Shows a chosen file path in a dialog and works out the name under which that file will be
 * checked in to a target folder. The constructor stores the path in a static field and picks an
 * AccessDB connection by the cloud flag, and Load sets the window title from flags on
 * frmAdminSettings and shows the path. On Save, the first of four static mode flags held by other
 * forms that is set picks the target folder. The file name is then tested against that folder, and
 * the rename dialog is shown until the name is free or the user declines. The outcome is left in
 * the static name and duplicateflag, and the Save button's OK result closes the dialog.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using SqlModule;
using AccessModule;
using System.Data.SqlClient;

namespace FMEAWindows
{
    public class frmCheckInDocs : Form
    {
        SqlDBModule sqlcon = new SqlDBModule();
        /// <summary>
        /// Built in the constructor, using the AccessDB overload chosen by the cloud flag.
        /// </summary>
        AccessDB con;

        public bool IscloudLogin;
        
        /// <summary>
        /// Public static fields, so name and duplicateflag stay readable after the dialog closes
        /// and filePath survives between instances.
        /// </summary>
        public static string name = "";
        public static string filePath = "";
        /// <summary>
        /// True means name is usable. It is set false when the user declines or cancels a rename.
        /// </summary>
        public static bool duplicateflag = true;
        private Label lblCompulsorFields;
        private Label lblStar;
        private Panel pnlTop;
        private Label lblStarFileName;
        private Label lblFileName;
        private TextBox txtFileName;
        private Label lblComments;
        public TextBox txtComments;
        private Button btn_Savecheckindoc;
        private Button btn_cancel;

        public frmCheckInDocs(string fname, bool IsCloud)
        {
            InitializeComponent();
            // Cloud logins use the AccessDB constructor that takes the flag. Otherwise the
            // parameterless one is used.
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessDB();
            else if (IscloudLogin)
                con = new AccessDB(IscloudLogin);
            // Stored statically and copied into the read-only file name box on Load.
            filePath = fname;
        }

        private void frmCheckInDocs_Load(object sender, EventArgs e)
        {
            // Guideline is tested before Template, so it wins if both are set. If neither is set,
            // the designer title "Check-in documents" stays.
            if (frmAdminSettings.Guidelineflag == true)
                Text = "Check-in general guideline documents";
            else if (frmAdminSettings.Templateflag == true)
                Text = "Check-in template management documents";
            txtFileName.Text = filePath;
        }

        private void rbtnSave_Click(object sender, EventArgs e)
        {

        }

        private void txtComments_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the carriage return from Enter. Marking it handled keeps line breaks
            // out of the comments.
            if (e.KeyChar == 13) e.Handled = true;
        }

        private void btn_Savecheckindoc_Click(object sender, EventArgs e)
        {
            // Reset on every click so that a decline from an earlier click does not carry over.
            duplicateflag = true;
            // An empty path only shows a message. The button's OK DialogResult still closes the
            // form afterwards.
            if (txtFileName.Text == "")
                MessageBox.Show("Please specify the file name to check-in.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
            {
                // Only the first set flag is used, in the order guideline, template, FMEA
                // attachment, FM attachment. If none is set, name keeps whatever value it held
                // before.
                if (frmAdminSettings.Guidelineflag == true)
                {
                    DialogResult res = DialogResult.None;
                    // Only the last path segment is kept. For C:\docs\plan.docx, name is
                    // "plan.docx" and extn is ".docx".
                    System.IO.FileInfo fileinfo = new System.IO.FileInfo(txtFileName.Text);
                    name = fileinfo.Name;
                    string extn = fileinfo.Extension;

                    // The folder setting is joined to the name with no separator added, so it must
                    // end in one for the test to reach files inside it. The loop runs again after
                    // each rename, so a new name that also exists prompts again.
                    while (System.IO.File.Exists(frmAdminSettings.Generalguidelinedocpath + name))
                    {
                        if (MessageBox.Show("File already exist in common data pool.\nDo you want to rename this file?", "FMEA Executive", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // Relies on frmRename.replacedname being empty on entry. An OK with an
                            // empty name leaves it empty, so the rename dialog reopens.
                            while (frmRename.replacedname == "")
                            {
                                frmRename frmrename = new frmRename(IscloudLogin);
                                res = frmrename.ShowDialog();
                                if (res == DialogResult.OK)
                                {
                                    if (frmRename.replacedname != "")
                                    {
                                        // The old extension is kept. Typing "plan2" for plan.docx
                                        // gives "plan2.docx".
                                        name = frmRename.replacedname + extn;
                                        duplicateflag = true;
                                        // Cleared after use so the inner loop runs again on the
                                        // next conflict or the next check-in.
                                        frmRename.replacedname = "";
                                        break;
                                    }
                                }
                                else
                                {
                                    // Any result other than OK from the rename dialog marks the
                                    // name as unusable.
                                    duplicateflag = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Answering No stops the check with the original, clashing name and
                            // duplicateflag false.
                            duplicateflag = false;
                            break;
                        }
                    }
                }
                else if (frmAdminSettings.Templateflag == true)
                {
                    DialogResult res = DialogResult.None;
                    // Same rename flow as the guideline branch, tested against
                    // frmAdminSettings.Templatepath.
                    System.IO.FileInfo fileinfo = new System.IO.FileInfo(txtFileName.Text);
                    name = fileinfo.Name;
                    string extn = fileinfo.Extension;

                    while (System.IO.File.Exists(frmAdminSettings.Templatepath + name))
                    {
                        if (MessageBox.Show("File already exist in common data pool.\nDo you want to rename this file?", "FMEA Executive", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            while (frmRename.replacedname == "")
                            {
                                frmRename frmrename = new frmRename(IscloudLogin);
                                res = frmrename.ShowDialog();
                                if (res == DialogResult.OK)
                                {
                                    if (frmRename.replacedname != "")
                                    {
                                        name = frmRename.replacedname + extn;
                                        duplicateflag = true;
                                        frmRename.replacedname = "";
                                        break;
                                    }
                                }
                                else
                                {
                                    duplicateflag = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            duplicateflag = false;
                            break;
                        }
                    }
                }
                else if (frmFMEATree.FmeaAttachDocsflag == true)
                {
                    DialogResult res = DialogResult.None;
                    // Same flow, tested against the FMEA attachment upload path from application
                    // settings.
                    System.IO.FileInfo fileinfo = new System.IO.FileInfo(txtFileName.Text);
                    name = fileinfo.Name;
                    string extn = fileinfo.Extension;

                    while (System.IO.File.Exists(Properties.Settings.Default.FmeaAttachUploadPath + name))
                    {
                        if (MessageBox.Show("File already exist in common data pool.\nDo you want to rename this file?", "FMEA Executive", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            while (frmRename.replacedname == "")
                            {
                                frmRename frmrename = new frmRename(IscloudLogin);
                                res = frmrename.ShowDialog();
                                if (res == DialogResult.OK)
                                {
                                    if (frmRename.replacedname != "")
                                    {
                                        name = frmRename.replacedname + extn;
                                        duplicateflag = true;
                                        frmRename.replacedname = "";
                                        break;
                                    }
                                }
                                else
                                {
                                    duplicateflag = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            duplicateflag = false;
                            break;
                        }
                    }
                }
                else if (frmEffect_Cause.FmAttachDocsflag == true)
                {
                    DialogResult res = DialogResult.None;
                    // Same flow, tested against the FM attachment upload path from application
                    // settings.
                    System.IO.FileInfo fileinfo = new System.IO.FileInfo(txtFileName.Text);
                    name = fileinfo.Name;
                    string extn = fileinfo.Extension;

                    while (System.IO.File.Exists(Properties.Settings.Default.FMAttachUploadPath + name))
                    {
                        if (MessageBox.Show("File already exist in common data pool.\nDo you want to rename this file?", "FMEA Executive", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            while (frmRename.replacedname == "")
                            {
                                frmRename frmrename = new frmRename(IscloudLogin);
                                res = frmrename.ShowDialog();
                                if (res == DialogResult.OK)
                                {
                                    if (frmRename.replacedname != "")
                                    {
                                        name = frmRename.replacedname + extn;
                                        duplicateflag = true;
                                        frmRename.replacedname = "";
                                        break;
                                    }
                                }
                                else
                                {
                                    duplicateflag = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            duplicateflag = false;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, then lets Form
        /// release its own resources.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMEAWindows.frmCheckInDocs));
			this.lblCompulsorFields = new System.Windows.Forms.Label();
			this.lblStar = new System.Windows.Forms.Label();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.btn_Savecheckindoc = new System.Windows.Forms.Button();
			this.txtComments = new System.Windows.Forms.TextBox();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.lblComments = new System.Windows.Forms.Label();
			this.lblStarFileName = new System.Windows.Forms.Label();
			this.lblFileName = new System.Windows.Forms.Label();
			this.pnlTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblCompulsorFields
			// 
			this.lblCompulsorFields.AutoSize = true;
			this.lblCompulsorFields.Location = new System.Drawing.Point(15, 2);
			this.lblCompulsorFields.Name = "lblCompulsorFields";
			this.lblCompulsorFields.Size = new System.Drawing.Size(131, 13);
			this.lblCompulsorFields.TabIndex = 28;
			this.lblCompulsorFields.Text = "Indicates compulsory field.";
			// 
			// lblStar
			// 
			this.lblStar.AutoSize = true;
			this.lblStar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStar.ForeColor = System.Drawing.Color.Red;
			this.lblStar.Location = new System.Drawing.Point(2, 2);
			this.lblStar.Name = "lblStar";
			this.lblStar.Size = new System.Drawing.Size(13, 15);
			this.lblStar.TabIndex = 27;
			this.lblStar.Text = "*";
			// 
			// pnlTop
			// 
			this.pnlTop.AutoSize = true;
			this.pnlTop.BackColor = System.Drawing.SystemColors.Menu;
			this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlTop.Controls.Add(this.btn_cancel);
			this.pnlTop.Controls.Add(this.btn_Savecheckindoc);
			this.pnlTop.Controls.Add(this.txtComments);
			this.pnlTop.Controls.Add(this.txtFileName);
			this.pnlTop.Controls.Add(this.lblComments);
			this.pnlTop.Controls.Add(this.lblStarFileName);
			this.pnlTop.Controls.Add(this.lblFileName);
			this.pnlTop.Controls.Add(this.lblCompulsorFields);
			this.pnlTop.Controls.Add(this.lblStar);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(337, 205);
			this.pnlTop.TabIndex = 29;
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(245, 172);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_cancel.TabIndex = 2;
			this.btn_cancel.Text = "&Cancel";
			this.btn_cancel.UseVisualStyleBackColor = true;
			// 
			// btn_Savecheckindoc
			// 
			this.btn_Savecheckindoc.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_Savecheckindoc.Location = new System.Drawing.Point(164, 172);
			this.btn_Savecheckindoc.Name = "btn_Savecheckindoc";
			this.btn_Savecheckindoc.Size = new System.Drawing.Size(75, 23);
			this.btn_Savecheckindoc.TabIndex = 1;
			this.btn_Savecheckindoc.Text = "&Save";
			this.btn_Savecheckindoc.UseVisualStyleBackColor = true;
			this.btn_Savecheckindoc.Click += new System.EventHandler(this.btn_Savecheckindoc_Click);
			// 
			// txtComments
			// 
			this.txtComments.Location = new System.Drawing.Point(88, 63);
			this.txtComments.Multiline = true;
			this.txtComments.Name = "txtComments";
			this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtComments.Size = new System.Drawing.Size(230, 103);
			this.txtComments.TabIndex = 0;
			this.txtComments.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtComments_KeyPress);
			// 
			// txtFileName
			// 
			this.txtFileName.Location = new System.Drawing.Point(88, 30);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.ReadOnly = true;
			this.txtFileName.Size = new System.Drawing.Size(230, 20);
			this.txtFileName.TabIndex = 0;
			// 
			// lblComments
			// 
			this.lblComments.AutoSize = true;
			this.lblComments.Location = new System.Drawing.Point(19, 66);
			this.lblComments.Name = "lblComments";
			this.lblComments.Size = new System.Drawing.Size(65, 13);
			this.lblComments.TabIndex = 36;
			this.lblComments.Text = "Comments : ";
			// 
			// lblStarFileName
			// 
			this.lblStarFileName.AutoSize = true;
			this.lblStarFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStarFileName.ForeColor = System.Drawing.Color.Red;
			this.lblStarFileName.Location = new System.Drawing.Point(319, 30);
			this.lblStarFileName.Name = "lblStarFileName";
			this.lblStarFileName.Size = new System.Drawing.Size(13, 15);
			this.lblStarFileName.TabIndex = 34;
			this.lblStarFileName.Text = "*";
			// 
			// lblFileName
			// 
			this.lblFileName.AutoSize = true;
			this.lblFileName.Location = new System.Drawing.Point(19, 33);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(63, 13);
			this.lblFileName.TabIndex = 33;
			this.lblFileName.Text = "File Name : ";
			// 
			// frmCheckInDocs
			// 
			this.AcceptButton = this.btn_Savecheckindoc;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Menu;
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(337, 205);
			this.Controls.Add(this.pnlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCheckInDocs";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Check-in documents";
			this.Load += new System.EventHandler(this.frmCheckInDocs_Load);
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
    }
}

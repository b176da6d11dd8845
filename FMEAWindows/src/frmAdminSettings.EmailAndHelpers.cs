/*
 * Saves outgoing mail settings entered on the admin form, closes the form, prepares the user panel
 * for a new user, and turns local or mapped-drive paths into UNC form. The save handler checks the
 * required fields, the sender address pattern and the port, then writes through the Access or SQL
 * Server helper chosen by the Database setting. The path helpers chain together: ResolveToUNC asks
 * ResolveToRootUNC for the drive's root, and both use GetDriveLetter, which ResolveToRootUNC and
 * isNetworkDrive pass to a WMI Win32_LogicalDisk lookup.
 */
using System;
using System.Data.OleDb;
using System.Management;
using System.Windows.Forms ;
namespace FMEAWindows
{
	public partial class frmAdminSettings : System.Windows.Forms.Form
	{
		#region email settings function

        /// <summary>
        /// Stored details are replaced only once every field has passed its check, so an entry
        /// rejected below keeps the saved mail settings.
        /// </summary>
        private void btn_emailsave_Click(object sender, System.EventArgs e)
		{
			if(txt_hostname.Text != string.Empty  && txt_username.Text != string.Empty && txt_password.Text != string.Empty  && txt_frommail.Text != string.Empty )
			
			{
				string EmailString ="^([a-zA-Z0-9_\\-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";
				System.Text.RegularExpressions.Match FromEmail = System.Text.RegularExpressions.Regex.Match(txt_frommail.Text.Trim(), EmailString, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				if (!FromEmail.Success) 
				{
					MessageBox.Show("Email ID is not valid","FMEA Executive", MessageBoxButtons.OK , MessageBoxIcon.Warning);
				}
				else
				{
			// -1 marks a blank field, which the message below describes as taking the default
			// port; "25" gives 25, while "abc" warns and returns with nothing saved.
			int iPortNo =-1 ;
			if(txt_portnumber.Text !=string.Empty)
			{
				int i =0;
                bool bPortFlag = int.TryParse(Convert.ToString(txt_portnumber.Text), out i);
				if(!bPortFlag)
				{
					MessageBox.Show("Port number is not valid","FMEA Executive", MessageBoxButtons.OK , MessageBoxIcon.Warning);
					return ;
				}
				iPortNo = i;
			}
			else
			{
				iPortNo = -1;
			}
			// Zero is refused with a hint to leave the field blank; nothing is written in that
			// case.
			if(iPortNo==0)
			{
				MessageBox.Show("Invalid Port number. Leave the port number field blank, in this case the\r\ndefault port number will be taken." , "FMEA Executive",MessageBoxButtons.OK , MessageBoxIcon.Information);
			}
			else
			{
				bool b = false ;
				if(cb_ssl.Checked)
					b = true ;
				// Only "AccessDB" or "SqlDB" save anything; any other setting value falls through
				// silently.
				if(FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
				{
					// Existing SMTP details are deleted before the insert, so the new entry
					// replaces them.
					con.deletesmtpdtls().ExecuteNonQuery();
					OleDbCommand cmd = con.InsertSMTPDetails(txt_hostname.Text,iPortNo,txt_username.Text ,txt_password.Text,txt_frommail.Text , txt_displayname.Text,b);
					int result = cmd.ExecuteNonQuery();
					// A zero row count gives no message at all.
					if(result>0)
					{
						MessageBox.Show("Email saved successfully" , "FMEA Executive",MessageBoxButtons.OK , MessageBoxIcon.Information);
					}
					con.CloseConnection();
				}
				else if(FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
				{
					sqlcon.deletesmtpdtls().ExecuteNonQuery();
					System.Data.SqlClient.SqlCommand cmd = sqlcon.InsertSMTPDetails(txt_hostname.Text,iPortNo,txt_username.Text ,txt_password.Text,txt_frommail.Text , txt_displayname.Text,b);
					int result = cmd.ExecuteNonQuery();
					if(result>0)
					{
						MessageBox.Show("Email saved successfully" , "FMEA Executive",MessageBoxButtons.OK , MessageBoxIcon.Information);
					}
					sqlcon.CloseConnection();
				}

			}
			}
		}
			else
			{
				MessageBox.Show("* indicates compulsary fields.", "FMEA Executive",MessageBoxButtons.OK , MessageBoxIcon.Warning);
			}
		}

	
		private void btn_emailcancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion

		#region Main Function GUI
		/// <summary>
		/// Swaps each quote for a double underscore, e.g. "it's" becomes "it__s".
		/// </summary>
		public string ReplaceSingleQuotes_Underscore(string value)
		{
			return value.Replace("'" ,"__");
		}
		/// <summary>
		/// Reverses the swap, but any "__" already in the text also becomes a quote, so "a__b"
		/// comes back as "a'b".
		/// </summary>
		public string ReplaceUnderscore_SingleQuotes(string value)
		{
			return value.Replace("__" , "'");
		}
		private void btn_adminsettingsclose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion 

	#region Common_Functions

	private void btn_newuser_Click(object sender, System.EventArgs e)
{
	// Needs a current row in the grid; its index is kept in currentRow before the fields are reset
	// and newUserFlag is set.
	currentRow = dgvUserMgmt.CurrentRow.Index;
	pnlUserValues.Visible = true ;
	txtPassword.ReadOnly = false;
	txtConfirmPassword.ReadOnly = false;
	txtPassword.Enabled = true;
	txtConfirmPassword.Enabled = true;
	btn_clearuser.Text = "Clear";
	Enabledisabled(true);
	InitializeUserMgmtFields();
	newUserFlag = true;
}
#endregion

#region
        /// <summary>
        /// A mapped drive is rewritten by replacing its letter, e.g. "Z:\docs\a.txt" with Z mapped
        /// to "\\srv\share" gives "\\srv\share\docs\a.txt"; a local path such as "C:\x" already
        /// starts with its root "C:\" and comes back unchanged.
        /// </summary>
        public string ResolveToUNC(string pPath)
        {
            if (pPath.StartsWith(@"\\"))
            {
                return pPath;
            }
            else
            {
                string sRoot = ResolveToRootUNC(pPath);
                if (pPath.StartsWith(sRoot))
                {
                    return pPath;
                }
                else
                {
                    return pPath.Replace(GetDriveLetter(pPath), sRoot);
                }
            }
        }

		public string ResolveToRootUNC(string pPath)
        {

            ManagementObject oMO = new ManagementObject();
            if (pPath.StartsWith(@"\\"))
            {
                return System.IO.Directory.GetDirectoryRoot(pPath);
            }
            else
            {
                string sDL = GetDriveLetter(pPath);
                uint iDriveType = 0;
                string sUNCPath = "";
                try
                {
                    // Looks up the drive by its letter, e.g. Win32_LogicalDisk='Z:'.
                    oMO.Path = new ManagementPath(string.Format("Win32_LogicalDisk='{0}'", sDL));
                    iDriveType = System.Convert.ToUInt32(oMO["DriveType"]);
                    sUNCPath = System.Convert.ToString(oMO["ProviderName"]);
                }
                catch (NotImplementedException)
                {
                    // Mono has no WMI: the drive counts as a local one.
                }
                oMO = null;
                //DRIVE_REMOTE = 4
                if (iDriveType == 4)
                {
                    // For a remote drive the WMI ProviderName is returned as the root.
                    return sUNCPath;
                }
                else
                {
                    // Any other drive type, or a failed lookup that leaves the type at 0, yields
                    // the letter plus separator, e.g. "C:\".
                    return sDL + System.IO.Path.DirectorySeparatorChar.ToString();
                }

            }

        }

        /// <summary>
        /// Unlike ResolveToRootUNC, it catches nothing, so any WMI error reaches the caller.
        /// </summary>
        public bool isNetworkDrive(string pPath)
        {

            ManagementObject oMO = new ManagementObject();
            if (pPath.StartsWith(@"\\"))
            {
                return true;
            }
            else
            {
                string sDL = GetDriveLetter(pPath);
                oMO.Path = new ManagementPath(string.Format("Win32_LogicalDisk='{0}'", sDL));
                uint iDriveType = System.Convert.ToUInt32(oMO["DriveType"]);
                oMO = null;
                //DRIVE_REMOTE = 4
                return iDriveType == 4;
                
            }

        }

        public string GetDriveLetter(string pPath)
        {
            // UNC paths have no drive letter, so callers must test for the "\\" prefix first, as
            // the methods above do.
            if (pPath.StartsWith(@"\\"))
            {
                throw new ArgumentException("A UNC path was passed to GetDriveLetter");
            }
            else
            {
                string sRoot = System.IO.Directory.GetDirectoryRoot(pPath);
                // Strips separators from the root, so "C:\dir\f.txt" gives "C:".
                return sRoot.Replace(System.IO.Path.DirectorySeparatorChar.ToString(), "");
            }

        }
	#endregion

        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components only on an explicit dispose, then lets the base
            // form release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Shows a small dialog that collects a license server address and port, connects to a remote
 * license object over a .NET Remoting TCP channel, and decides whether the application may keep
 * running. The constructor records this machine's first resolved address, publishes the form
 * through a static field and prepares a 10-second timer. btnConnect_Click takes the endpoint from
 * the INI file or the text boxes, checks the product number and license state, and on success
 * starts that timer. Each tick then reports this machine and user to the server through
 * SetMessage, and a SocketException on a tick ends the application.
 */
namespace FMEAWindows
{
    using FMEA_RemotableObjects;
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for frmNINInfo.
    /// </summary>
    public class frmNINInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared by every instance; once a connection passes the product check, it holds the
        /// server address and port, so later launches skip the text boxes.
        /// </summary>
        public static Ini.IniFile iniObj = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "//FMEAEx6.ini");
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.TextBox txtPortNo;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Label lblIPAddress;
        private System.Windows.Forms.Label lblPortNo;
        /// <summary>
        /// Filled by btnConnect_Click before the remoting URL is built from them.
        /// </summary>
        public int portno = 0;
        public string ipAddress_Server = "";
        private System.Windows.Forms.Label lblMsg;
        public System.Net.Sockets.TcpClient tcpclnt;
        public System.Threading.Thread tcpThd;
        /// <summary>
        /// Set true only when a seat is granted, or in createfile when the server's reply is
        /// neither "1" nor "2".
        /// </summary>
        public bool connectionComplete = false;
        /// <summary>
        /// Set true just before Application.Exit on the lost-server paths.
        /// </summary>
        public static bool server_closed = false;
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// Static, so each new form replaces the timer the previous one created.
        /// </summary>
        public static System.Windows.Forms.Timer timer1 = null;
        public string ipAddress_CurrentMachine = "";
        public static string licenseName = "";
        private FMEA_RemotableObject remoteObject;
        /// <summary>
        /// Holds the most recently constructed form.
        /// </summary>
        public static frmNINInfo frmNINInfoObject_static = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmNINInfo()
        {
            InitializeComponent();

            // The first address of the local host becomes the prefix of every SetMessage string
            // this form sends.
            String hostName = Dns.GetHostName();
            IPHostEntry iipe = Dns.GetHostByName(hostName);
            IPAddress[] aryip = iipe.AddressList;
            this.ipAddress_CurrentMachine = aryip[0].ToString();

            frmNINInfoObject_static = this;
            
            //Create the Timer object.
            timer1 = new System.Windows.Forms.Timer();
            // Ticks every 10 seconds, but only after a seat is granted, because it is enabled at
            // the end of a successful license check and not here.
            timer1.Interval = 10000;
            timer1.Tick += new System.EventHandler(timer1_Tick);
        }
        public void btnConnect_Click(object sender, System.EventArgs e)
        {
            tcpclnt = new TcpClient();
            try
            {
                // When the INI file exists and has a non-empty port_no, the saved port and address
                // win and the text boxes are ignored; otherwise the typed values are validated.
                if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "//FMEAEx6.ini"))
                {
                    if (frmNINInfo.iniObj.IniReadValue("PortNo", "port_no") != "")
                    {
                        // A non-numeric saved port makes Convert.ToInt32 throw, which the generic
                        // catch reports in a message box.
                        this.portno = Convert.ToInt32(frmNINInfo.iniObj.IniReadValue("PortNo", "port_no"));
                        this.ipAddress_Server = frmNINInfo.iniObj.IniReadValue("IPAddress", "ip_address").ToString();
                    }
                    else
                    {
                        // The port must be 4 or 5 digits, so "8080" passes while "80" or "8a80"
                        // clears the box and returns before any channel is registered.
                        string strSearch = @"^\d{4,5}$";
                        System.Text.RegularExpressions.Regex search = new System.Text.RegularExpressions.Regex(strSearch);
                        if (search.IsMatch(txtPortNo.Text))
                        {
                            this.portno = int.Parse(this.txtPortNo.Text.ToString());
                        }
                        else
                        {
                            MessageBox.Show("Invalid Port Number.", "Nautilus", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.txtPortNo.Text = "";
                            return;
                        }

                        // Text matching the dotted four-group pattern is used as given; anything
                        // else is treated as a host name and resolved, and its first address is
                        // kept.
                        strSearch = @"^\d{1,3}.\d{1,3}.\d{1,3}.\d{1,3}$";
                        search = new System.Text.RegularExpressions.Regex(strSearch);
                        if (search.IsMatch(txtIPAddress.Text))
                        {
                            this.ipAddress_Server = txtIPAddress.Text.ToString();
                        }
                        else
                        {
                            string strHostName = System.Net.Dns.GetHostName();

                            // A name that cannot be resolved throws SocketException, which lands
                            // in the first catch and exits the application.
                            IPHostEntry ipHostInfo = Dns.GetHostByName(txtIPAddress.Text);
                            IPAddress[] ipadd1 = ipHostInfo.AddressList;
                            this.ipAddress_Server = ipadd1[0].ToString();


                        }
                    }
                }
                else
                {
                    // Repeats the validation above for when the INI file is missing; only the
                    // message box caption differs.
                    string strSearch = @"^\d{4,5}$";
                    System.Text.RegularExpressions.Regex search = new System.Text.RegularExpressions.Regex(strSearch);
                    if (search.IsMatch(txtPortNo.Text))
                    {
                        this.portno = int.Parse(this.txtPortNo.Text.ToString());
                    }
                    else
                    {
                        MessageBox.Show("Invalid Port Number.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.txtPortNo.Text = "";
                        return;
                    }

                    strSearch = @"^\d{1,3}.\d{1,3}.\d{1,3}.\d{1,3}$";
                    search = new System.Text.RegularExpressions.Regex(strSearch);
                    if (search.IsMatch(txtIPAddress.Text))
                    {
                        this.ipAddress_Server = txtIPAddress.Text.ToString();
                    }
                    else
                    {
                        string strHostName = System.Net.Dns.GetHostName();

                        IPHostEntry ipHostInfo = Dns.GetHostByName(txtIPAddress.Text);
                        IPAddress[] ipadd1 = ipHostInfo.AddressList;
                        this.ipAddress_Server = ipadd1[0].ToString();
                    }
                }

                //Create the Channel
                TcpChannel ch = new TcpChannel();
                ChannelServices.RegisterChannel(ch, false);
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                //Call a client object
                remoteObject = (FMEA_RemotableObject)Activator.GetObject(typeof(FMEA_RemotableObject), "tcp://" + this.ipAddress_Server + ":" + this.portno + "/HelloWorld");
                // Activator.GetObject only builds a proxy, so GetProductNo is the first real
                // network call and where an unreachable server first throws. The endpoint is saved
                // only when the product number equals "018".
                if (remoteObject.GetProductNo() == "018")
                {
                    // Saving here sends the next launch down the INI branch.
                    iniObj.IniWriteValue("IPAddress", "ip_address", this.ipAddress_Server);
                    iniObj.IniWriteValue("PortNo", "port_no", this.portno.ToString());

                #region License_Managment

                // "NO" is the only status that can grant a seat; "YES", "Invalid License" and any
                // other string each show a message and exit.
                string license = remoteObject.GetLicense();
                if (license == "NO")
                {
                    // A seat is granted only while GetCU is below Get_NoLicencedUser. For example,
                    // with a limit of "5", 4 current users lets this client in, while 5 shows the
                    // user list and exits.
                    if (remoteObject.GetCU() < Convert.ToInt32(remoteObject.Get_NoLicencedUser()))
                    {
                        string computerName = string.Empty;
                        try
                        {
                            computerName = Environment.MachineName;
                        }
                        catch (Exception)
                        {
                            computerName = string.Empty;
                        }

                        // Registers this client as "address:machine [user]: "; the timer keeps
                        // sending the same prefix.
                        remoteObject.SetMessage(this.ipAddress_CurrentMachine + ":" + computerName + " [" + Environment.UserName + "]: ");
                        this.connectionComplete = true;
                        licenseName = remoteObject.Get_LicenseName();

                        timer1.Enabled = true;
                        this.Cursor = Cursors.Default;
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                        string userList = remoteObject.Get_User_List();
                        // The list is comma-separated "computer:login" pairs. For example,
                        // "PC1:u1,PC2:u2" lists two blocks and gives a count of 2. A piece without
                        // exactly one colon is counted but not listed, and an empty piece is
                        // neither.
                        string[] users = userList.Split(new char[] { ',' });
                        userList = "";
                        int count = 0;
                        foreach (string user in users)
                        {
                            string[] name = user.Split(new char[] { ':' });
                            if (name.Length == 2)
                            {
                                userList = userList + "- Computer Name- " + name[0] + ";\n   FMEA Login Name- " + name[1] + "\n\n";
                            }
                            if (!String.IsNullOrEmpty(user))
                            {
                                count++;
                            }
                        }
                        string firstPart = "Following are the list of users currently logged in";
                        // The count only picks singular or plural wording for the header.
                        if (count == 1)
                        {
                            firstPart = "Following user is currently using the Software";
                        }
                        MessageBox.Show("Concurrent users have reached to the Maximum number of users (" + remoteObject.GetCU().ToString() + ") allowed." + "\n\n " + firstPart + ":\n\n" + userList, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Application.Exit();
                    }
                    // Runs after either branch, so the dialog closes whether a seat was granted or
                    // exit was requested.
                    this.Close();
                }
                else
                {
                    if (license == "YES")
                    {
                        MessageBox.Show("Your license is expired. \n Please contact your system administrator.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Application.Exit();
                    }
                    else if (license == "Invalid License")
                    {
                        MessageBox.Show("Invalid License.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Application.Exit();
                    }
                    else
                    {
                        MessageBox.Show("License File doesn't exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Application.Exit();
                    }
                }

                #endregion

            }
            else
            {
                // On a product number mismatch the dialog stays open and nothing is written to the
                // INI file.
                MessageBox.Show("Invalid License.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            }
            catch (SocketException)
            {
                // Hides the dialog, shows the error form modally, then exits.
                this.Cursor = Cursors.Default;

                this.Hide();
                frmNautilusError nAutilusErrorForm = new frmNautilusError();
                nAutilusErrorForm.ShowDialog();
                server_closed = true;
                Application.Exit();
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
                // Unlike the socket case, the dialog stays open afterwards, so the user can click
                // Connect again.
                frmNautilusError nAutilusErrorForm = new frmNautilusError();
                nAutilusErrorForm.ShowDialog();
            }
            catch (Exception err)
            {
                // Any other failure, such as a bad saved port, is shown as full exception text and
                // the dialog stays open.
                MessageBox.Show(err.ToString(), "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads one reply of up to 1024 bytes from tcpclnt, decodes it as UTF-8 and compares the
        /// whole text. A reply of "2" or "1" shows a message and exits, and any other reply marks
        /// the connection complete and sends back a zero-filled 3000-byte block. Any exception from
        /// the receive or the send is reported as "Server is not available" and exits.
        /// </summary>
        private void createfile()
        {
            try
            {
                string returnData;
                Byte[] data = new Byte[1024];
                // Only the bytes actually received are decoded, so the comparison sees the exact
                // text without trailing zeros from the buffer.
                int bytes = tcpclnt.Client.Receive(data);
                Char[] recvchar = new Char[bytes];
                System.Text.Decoder utf8decode = System.Text.Encoding.UTF8.GetDecoder();
                int charLen = utf8decode.GetChars(data, 0, bytes, recvchar, 0);
                returnData = new System.String(recvchar);
                if (returnData.Equals("2"))
                {
                    System.Windows.Forms.MessageBox.Show("No. of concurrent users reached.", "FMEA Executive"
                        , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    server_closed = true;
                    Application.Exit();
                    return;
                }

                if (returnData.Equals("1"))
                {
                    System.Windows.Forms.MessageBox.Show("Invalid Licence."
                        , "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    server_closed = true;
                    Application.Exit();
                    return;
                }

                
                this.connectionComplete = true;
                byte[] data2;
                data2 = new Byte[3000];

                tcpclnt.Client.Send(data2);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Server is not available."
                    , "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                server_closed = true;
                Application.Exit();
            }
          
        }

        private void timerPing_Tick(object sender, System.EventArgs e)
        {
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Tells the server "address:Disconnected". Only SocketException is handled, by stopping
        /// the heartbeat, setting server_closed and exiting, and other exceptions reach the caller.
        /// </summary>
        public void disconnect()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                
                remoteObject.SetMessage(this.ipAddress_CurrentMachine + ":Disconnected");
            }
            catch (System.Net.Sockets.SocketException)
            {
                this.Cursor = Cursors.Default;
                timer1.Enabled = false;
                server_closed = true;
                Application.Exit();
                return;
            }
        }
        /// <summary>
        /// Heartbeat sent every 10 seconds; the message adds the saved DisplayName setting after
        /// the user tag. Only SocketException is handled here.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            try
            {
                    // If MachineName throws, the message is still sent with an empty name, as
                    // "address: [user]:name".
                    string computerName = string.Empty;
                    try
                    {
                        computerName = Environment.MachineName;
                    }
                    catch (Exception)
                    {
                        computerName = string.Empty;
                    }
                    
                remoteObject.SetMessage(this.ipAddress_CurrentMachine + ":" + computerName + " [" +
                                       Environment.UserName + "]:" + Properties.Settings.Default.DisplayName);
            }
            catch (System.Net.Sockets.SocketException)
            {
                this.Cursor = Cursors.WaitCursor;
                // The timer is stopped before the modal message box, because its ticks would
                // otherwise keep firing while the box waits.
                timer1.Enabled = false;
                MessageBox.Show("Connection to FMEA Executive License Server is lost."
                    +"\nFMEA will be closed.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                server_closed = true;
                // Set along with server_closed so code reading it after exit sees that the license
                // connection was lost.
                Properties.Settings.Default.fileuploadflag = true;
                Application.Exit();
                return;
            }
        }

        /// <summary>
        /// btnConnect is the AcceptButton, so Enter triggers the connect path, and btnClose is the
        /// CancelButton, so Esc exits the whole application. txtPortNo's MaxLength of 5 matches the
        /// 5-digit cap of the port pattern.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNINInfo));
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.txtPortNo = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.lblPortNo = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(99, 38);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(155, 20);
            this.txtIPAddress.TabIndex = 0;
            // 
            // txtPortNo
            // 
            this.txtPortNo.Location = new System.Drawing.Point(99, 67);
            this.txtPortNo.MaxLength = 5;
            this.txtPortNo.Name = "txtPortNo";
            this.txtPortNo.Size = new System.Drawing.Size(155, 20);
            this.txtPortNo.TabIndex = 1;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(99, 101);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Co&nnect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.Location = new System.Drawing.Point(26, 41);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(67, 13);
            this.lblIPAddress.TabIndex = 3;
            this.lblIPAddress.Text = "IP Address : ";
            // 
            // lblPortNo
            // 
            this.lblPortNo.AutoSize = true;
            this.lblPortNo.Location = new System.Drawing.Point(41, 70);
            this.lblPortNo.Name = "lblPortNo";
            this.lblPortNo.Size = new System.Drawing.Size(52, 13);
            this.lblPortNo.TabIndex = 4;
            this.lblPortNo.Text = "Port No : ";
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(4, 9);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(329, 13);
            this.lblMsg.TabIndex = 5;
            this.lblMsg.Text = "Please enter following details to connect to FMEA License Manager.";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(180, 101);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmNINInfo
            // 
            this.AcceptButton = this.btnConnect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(347, 136);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblPortNo);
            this.Controls.Add(this.lblIPAddress);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.txtPortNo);
            this.Controls.Add(this.txtIPAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNINInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMEA Exceutive";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit dispose, not during
            // finalization.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

    }
}

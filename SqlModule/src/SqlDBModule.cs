/*
 * Builds SQL Server commands and readers for an FMEA database whose connection details are read
 * from FMEAEx6.ini. The static members read server, catalog, user and a Base64-stored password
 * from the [serverdetails] section and assemble a connection string from them. Every instance
 * method first opens the shared connection con if it is closed. It then either runs a query and
 * returns a live SqlDataReader, count or adapter, or builds a SqlCommand and returns it unexecuted
 * for the caller to run. Only insertHeadersDetails executes a write itself, inside its own
 * transaction.
 */
using System;
using System.Data ;
using System.Web.UI.WebControls  ;
using System.Data.SqlClient ;
using System.Windows.Forms;
using System.Text;
namespace SqlModule
{
	public partial class SqlDBModule
	{
		public static ADOX.Catalog cat;
		/// <summary>
		/// One reader shared by every instance, pointed at FMEAEx6.ini in the application's base
		/// directory; values are read from it on each use rather than cached, so edits to the file
		/// take effect on the next read.
		/// </summary>
		static  Ini.IniFile iniobj=new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory+"FMEAEx6.ini");
		/// <summary>
		/// Scratch fields overwritten by every connstring read; being static, all instances see the
		/// last values read.
		/// </summary>
		static string datasource;
		static string initialcatlog;
		static string UserID;
		/// <summary>
		/// Returns the decoded [serverdetails] password, or an empty string when the stored value
		/// is empty; a stored value that is not valid Base64 makes base64Decode throw.
		/// </summary>
		public static string readpassword()
		{

			string readpass=iniobj.IniReadValue("serverdetails","password");
			string readpassw="";
			if(readpass!=string.Empty)
			{
				readpassw=base64Decode(readpass);
			}
			return readpassw;
		}

		/// <summary>
		/// Built from FMEAEx6.ini [serverdetails] each time a connection is made, so details saved by
		/// frmServerDetails are used from the next SqlDBModule on.
		/// </summary>
		public static string connstring
		{
			get
			{
				datasource=iniobj.IniReadValue("serverdetails","datasource");
				initialcatlog=iniobj.IniReadValue("serverdetails","catalog");
				UserID=iniobj.IniReadValue("serverdetails","userid");
				// Example: datasource srv, catalog db, userid u and stored password YWJj give
				// "Data Source=srv;Initial Catalog=db;User ID=u;Password=abc;". No
				// MultipleActiveResultSets option is added, so con can have only one open reader
				// at a time.
				return "Data Source="+datasource+";Initial Catalog="+initialcatlog+";User ID="+UserID+";Password="+readpassword()+";";
			}
		}
		/// <summary>
		/// UTF-8 encodes the text and then Base64 encodes the bytes, so "abc" becomes "YWJj". Any
		/// failure, including a null argument, is rethrown as a plain Exception whose message
		/// starts with "Error in base64Encode".
		/// </summary>
		public static string base64Encode(string sData)
		{
			try
			{
				byte[] encData_byte = new byte[sData.Length];
				encData_byte = System.Text.Encoding.UTF8.GetBytes(sData);
				string encodedData = Convert.ToBase64String(encData_byte);
				return encodedData;
			}
			catch(Exception ex)
			{
				throw new Exception("Error in base64Encode" + ex.Message);
			}
		}
		/// <summary>
		/// Reverses base64Encode, so "YWJj" gives "abc". Invalid Base64 raises a FormatException,
		/// which is rethrown as a plain Exception prefixed "Error in base64Decode".
		/// </summary>
		public static string base64Decode(string sData)
		{
			try
			{
				System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
				System.Text.Decoder utf8Decode = encoder.GetDecoder();
				byte[] todecode_byte = Convert.FromBase64String(sData);
				// Asks the decoder for the exact character count first, so the array filled on the
				// next lines has no unused slots.
				int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
				char[] decoded_char = new char[charCount];
				utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
				string result = new String(decoded_char);
				return result;
			}
			catch(Exception ex)
			{
				throw new Exception("Error in base64Decode" + ex.Message);
			}
		}

		/// <summary>
		/// Wraps a column name in brackets and doubles any closing bracket, so it reads as one
		/// identifier: Fmea]No becomes [Fmea]]No] and null becomes [].
		/// </summary>
		private static string quoteColumn(string columnName)
		{
			return "[" + (columnName ?? string.Empty).Replace("]", "]]") + "]";
		}

		public SqlCommand createTable()
		{
			// Reuses con if it is already open or opening. Only a Closed state triggers Open, and
			// every instance method repeats this guard.
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			// Returned unexecuted; the table is created only when the caller runs the command.
			SqlCommand cmd=new SqlCommand("CREATE TABLE tblDocumentation(ID Int)",con);
			return cmd;
		}
		/// <summary>
		/// Returns how many schema rows match the table name tblDocumentation: 0 means it is
		/// absent. More than one is possible if the name exists under several schemas.
		/// </summary>
		public int checkTableExistance()
		{
			string[] restriction =new string[3]  ;
			// For the SqlClient "Tables" collection, restriction index 2 is the table name;
			// indexes 0 and 1 stay null, so any catalog and owner match.
			restriction[2] = "tblDocumentation"  ;
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			DataTable tableSchema =con.GetSchema("Tables",restriction);
			int rowcount=tableSchema.Rows.Count;
			return rowcount;
		}
		/// <summary>
		/// Like createTableColumn, this only builds the ALTER statement on tblDocumentation's ID
		/// column; nothing changes until the caller executes it.
		/// </summary>
		public SqlCommand deleteTableColumn()
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("ALTER TABLE tblDocumentation DROP COLUMN ID",con);
			return cmd;
		}
		public SqlCommand createTableColumn()
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("ALTER TABLE tblDocumentation ADD ID Int",con);
			return cmd;
		}
		/// <summary>
		/// Holds the reader most recently returned by any method here. Each new call replaces it,
		/// and the earlier reader must already be closed, because con allows one active reader.
		/// </summary>
		System.Data.SqlClient.SqlDataReader readDtls;
		System.Data.SqlClient.SqlDataAdapter dareadDtls;
		/// <summary>
		/// Executes at once and returns an open reader over all user rows; the caller must close it
		/// to free con.
		/// </summary>
		public SqlDataReader readUserDetails()
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd = new SqlCommand("SELECT Login, Password1, DisplayName, UserID, Priviledge FROM tblUserMaster",con);
			readDtls=cmd.ExecuteReader();			
			return readDtls;
		}

		/// <summary>
		/// Returns a reader of Password1 values for the given display name. It is empty when no
		/// user matches and has several rows if display names repeat.
		/// </summary>
		public SqlDataReader getPassword(string DisplayName)
		{
			if(con.State == ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd = new SqlCommand("SELECT Password1 FROM tblUserMaster WHERE DisplayName = @DisplayName",con);
			cmd.Parameters.Add("@DisplayName",SqlDbType.NVarChar).Value = DisplayName;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Built unexecuted; running it updates every row whose DisplayName matches, which may be
		/// none.
		/// </summary>
		public SqlCommand updatePassword(string DisplayName,string NewPassword)
		{
			if(con.State == ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd = new SqlCommand("UPDATE tblUserMaster SET Password1 = @Password1 WHERE DisplayName = @DisplayName",con);
			cmd.Parameters.Add("@Password1",SqlDbType.NVarChar).Value = NewPassword;
			cmd.Parameters.Add("@DisplayName",SqlDbType.NVarChar).Value = DisplayName;
			return cmd;
		}

		/// <summary>
		/// Returns an open reader over all released FMEA header rows. The status text is matched
		/// exactly as 'Released'.
		/// </summary>
		public SqlDataReader readHeaderDetails()
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Released'",con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Same as readHeaderDetails but limited to one FmeaID whose status is 'Not Released'; the
		/// reader is empty if that FMEA is released or absent.
		/// </summary>
		public SqlDataReader readHeaderDetailsNR(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Not Released' AND FmeaID = " + FmeaID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public SqlDataReader readD_PHeaderDetails(string FmeaType)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			// The three readD_PHeaderDetails variants add an FmeaType filter to the status filters
			// used above. FmeaType is compared exactly, so the caller passes the stored code, not
			// the display label.
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaType = @FmeaType AND FmeaStatus = 'Released'",con);
			cmd.Parameters.Add("@FmeaType",SqlDbType.NVarChar).Value = FmeaType;
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public SqlDataReader readD_PHeaderDetailsNR(string FmeaType,int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaType = @FmeaType AND FmeaStatus = 'Not Released' AND FmeaID = " + FmeaID,con);
			cmd.Parameters.Add("@FmeaType",SqlDbType.NVarChar).Value = FmeaType;
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public SqlDataReader readD_PHeaderDetailsR(string FmeaType,int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaType = @FmeaType AND FmeaStatus = 'Released' AND FmeaID = " + FmeaID,con);
			cmd.Parameters.Add("@FmeaType",SqlDbType.NVarChar).Value = FmeaType;
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public SqlCommand insertHeaderDetails(string FmeaNo,string FmeaDesc,string FmeaType,string SysName,DateTime FmeaDt,DateTime KeyDt,string DesignResp,string PrepBy,string MYP,string FmeaStatus)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("INSERT INTO tblFMEAMaster(FmeaNo, FmeaDescription, FmeaType, SystemName, FmeaDate, KeyDate, DesignResponsibility, PreparedBy, ModelYearProgram, FmeaStatus) VALUES(@FmeaNo, @FmeaDescription, @FmeaType, @SystemName, @FmeaDate, @KeyDate, @DesignResponsibility, @PreparedBy, @ModelYearProgram, @FmeaStatus)",con);
			cmd.Parameters.Add("@FmeaNo",SqlDbType.NVarChar).Value = FmeaNo;
			cmd.Parameters.Add("@FmeaDescription",SqlDbType.NVarChar).Value = FmeaDesc;
			if(FmeaType == "Design FMEA")
				cmd.Parameters.Add("@FmeaType",SqlDbType.NVarChar).Value = "D";
			else if(FmeaType == "Process FMEA")
				cmd.Parameters.Add("@FmeaType",SqlDbType.NVarChar).Value = "P";
			cmd.Parameters.Add("@SystemName",SqlDbType.NVarChar).Value = SysName;
			cmd.Parameters.Add("@FmeaDate",SqlDbType.DateTime).Value = FmeaDt;
			cmd.Parameters.Add("@KeyDate",SqlDbType.DateTime).Value = KeyDt;
			cmd.Parameters.Add("@DesignResponsibility",SqlDbType.NVarChar).Value = DesignResp;
			cmd.Parameters.Add("@PreparedBy",SqlDbType.NVarChar).Value = PrepBy;
			cmd.Parameters.Add("@ModelYearProgram",SqlDbType.NVarChar).Value = MYP;
			cmd.Parameters.Add("@FmeaStatus",SqlDbType.NVarChar).Value = FmeaStatus;
			return cmd;
		}

		/// <summary>
		/// Runs the same INSERT as insertHeaderDetails immediately, inside a local transaction on
		/// con. Failures are reported in message boxes and not rethrown, so the method returns
		/// normally whether or not the row was saved.
		/// </summary>
		public void insertHeadersDetails(string FmeaNo,string FmeaDesc,string FmeaType,string SysName,DateTime FmeaDt,DateTime KeyDt,string DesignResp,string PrepBy,string MYP,string FmeaStatus)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlTransaction trans;
			trans=con.BeginTransaction();
			try
			{
				SqlCommand cmd=new SqlCommand("INSERT INTO tblFMEAMaster(FmeaNo, FmeaDescription, FmeaType, SystemName, FmeaDate, KeyDate, DesignResponsibility, PreparedBy, ModelYearProgram, FmeaStatus) VALUES(@FmeaNo, @FmeaDescription, @FmeaType, @SystemName, @FmeaDate, @KeyDate, @DesignResponsibility, @PreparedBy, @ModelYearProgram, @FmeaStatus)",con);
				// SqlClient refuses to execute a command on a connection with a pending local
				// transaction unless the command is enlisted in it.
				cmd.Transaction=trans;
				cmd.Parameters.Add("@FmeaNo",SqlDbType.NVarChar).Value = FmeaNo;
				cmd.Parameters.Add("@FmeaDescription",SqlDbType.NVarChar).Value = FmeaDesc;
				if(FmeaType == "Design FMEA")
					cmd.Parameters.Add("@FmeaType",SqlDbType.NVarChar).Value = "D";
				else if(FmeaType == "Process FMEA")
					cmd.Parameters.Add("@FmeaType",SqlDbType.NVarChar).Value = "P";
				cmd.Parameters.Add("@SystemName",SqlDbType.NVarChar).Value = SysName;
				cmd.Parameters.Add("@FmeaDate",SqlDbType.DateTime).Value = FmeaDt;
				cmd.Parameters.Add("@KeyDate",SqlDbType.DateTime).Value = KeyDt;
				cmd.Parameters.Add("@DesignResponsibility",SqlDbType.NVarChar).Value = DesignResp;
				cmd.Parameters.Add("@PreparedBy",SqlDbType.NVarChar).Value = PrepBy;
				cmd.Parameters.Add("@ModelYearProgram",SqlDbType.NVarChar).Value = MYP;
				cmd.Parameters.Add("@FmeaStatus",SqlDbType.NVarChar).Value = FmeaStatus;
				cmd.ExecuteNonQuery();
				trans.Commit();
			}
			catch(Exception x)
			{
				// Shows the failure, then tries to roll back; a rollback error gets its own
				// message boxes instead of escaping.
				MessageBox.Show("Exception : " + x.Message);

				try
				{
					trans.Rollback();
				}
				catch(Exception ex2)
				{
					MessageBox.Show("Rollback Exception Type: " + ex2.GetType());
					MessageBox.Show("Message:" + ex2.Message);
				}
			}
		}

		/// <summary>
		/// Returns the highest FmeaID, for example 7 when IDs 3 and 7 exist. It returns 0 for an
		/// empty table, since MAX then yields DBNull. The query runs twice, once for the check and
		/// once for the value.
		/// </summary>
		public int readNewFmeaID()
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT MAX(FmeaID) AS CurrFmeaID FROM tblFMEAMaster",con);
			int FmeaIds = 0;
			if(cmd.ExecuteScalar() != DBNull.Value)
			{
			    FmeaIds= Convert.ToInt32(cmd.ExecuteScalar());
			}
			return FmeaIds;
		}

		/// <summary>
		/// Built unexecuted; deletes only the master row with this ID.
		/// </summary>
		public SqlCommand deleteFMEA(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("DELETE FROM tblFMEAMaster WHERE FmeaID = " + FmeaID,con);
			return cmd;
		}

		/// <summary>
		/// searchIn names the column to filter, bracket-quoted by quoteColumn. searchstr is used as
		/// the LIKE pattern exactly as given, so the caller supplies any % or _ wildcards; "abc"
		/// alone matches only the exact value.
		/// </summary>
		public SqlDataReader searchFMEA(string searchIn,string searchstr)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Released' AND " + quoteColumn(searchIn) + " LIKE @searchstr",con);
			cmd.Parameters.Add("@searchstr",SqlDbType.NVarChar).Value = searchstr;
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public SqlDataReader searchFMEANR(int FmeaID,string searchIn,string searchstr)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Not Released' AND FmeaID = " + FmeaID + " AND " + quoteColumn(searchIn) + " LIKE @searchstr",con);
			cmd.Parameters.Add("@searchstr",SqlDbType.NVarChar).Value = searchstr;
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns the IDs of FMEAs whose custom tag TagID has a value matching the LIKE pattern.
		/// The caller then passes each ID to searchRFMEA_CustomFields or searchNRFMEA_CustomFields
		/// to load released or unreleased headers.
		/// </summary>
		public SqlDataReader searchFMEA_CustomFields(int TagID,string searchstr)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT FmeaID FROM tblFMEATagValues WHERE TagID = " + TagID + " AND TagValue LIKE @TagValue",con);
			cmd.Parameters.Add("@TagValue",SqlDbType.NVarChar).Value = searchstr;
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public SqlDataReader searchRFMEA_CustomFields(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Released' AND FmeaID = " + FmeaID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public SqlDataReader searchNRFMEA_CustomFields(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaStatus = 'Not Released' AND FmeaID = " + FmeaID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;		
		}

		/// <summary>
		/// Returns a reader of EditPriviledge values for one FMEA, empty when no row exists yet. In
		/// that case insertEditPriviledgeDetails rather than updateEditPriviledge is needed,
		/// because the update changes zero rows.
		/// </summary>
		public SqlDataReader selectEditPriviledgeDetails(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT EditPriviledge FROM tblFMEAEditPriviledges WHERE FmeaID = " + FmeaID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public SqlCommand insertEditPriviledgeDetails(int FmeaID,int EditPriviledge)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("INSERT INTO tblFMEAEditPriviledges(FmeaID, EditPriviledge) VALUES(@FmeaID, @EditPriviledge)",con);
			cmd.Parameters.Add("@FmeaID",SqlDbType.Int).Value = FmeaID;
			cmd.Parameters.Add("@EditPriviledge",SqlDbType.Int).Value = EditPriviledge;
			return cmd;
		}

		public SqlCommand updateEditPriviledge(int FmeaID,int EditPriviledge)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("UPDATE tblFMEAEditPriviledges SET EditPriviledge = " + EditPriviledge + " WHERE FmeaID = " + FmeaID,con);
			return cmd;
		}

		/// <summary>
		/// Lists the core-team rows for one user, that is the FMEAs the user is on.
		/// </summary>
		public SqlDataReader selectFMEAsForUser(int UserID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEACoreTeam WHERE UserID = " + UserID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;		
		}

		public SqlDataReader readSelectedFMEADetails(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaID = " + FmeaID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Reads every header of the given type regardless of release status, unlike the readD_P
		/// methods.
		/// </summary>
		public SqlDataReader readDFMEADetails(string fmeatype)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaType = @FmeaType",con);
			cmd.Parameters.Add("@FmeaType",SqlDbType.NVarChar).Value = fmeatype;
			readDtls=cmd.ExecuteReader();		
			return readDtls;
		}

		/// <summary>
		/// Builds the UPDATE unexecuted. FmeaType is stored exactly as passed, without the
		/// label-to-D/P mapping the insert methods apply.
		/// </summary>
		public SqlCommand updateHeaderDetails(int FmeaID,string FmeaNo,string FmeaDesc,string FmeaType,string SysName,DateTime FmeaDt,DateTime KeyDt,string DesignResp,string PrepBy,string MYP,string FmeaStatus)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("UPDATE tblFMEAMaster SET FmeaNo = @FmeaNo, FmeaDescription = @FmeaDescription, FmeaType = @FmeaType, SystemName = @SystemName, FmeaDate = @fmeadate, KeyDate = @keydate, DesignResponsibility = @DesignResponsibility, PreparedBy = @PreparedBy, ModelYearProgram = @ModelYearProgram ,FmeaStatus = @FmeaStatus WHERE FmeaID = " + FmeaID,con);
			cmd.Parameters.Add("FmeaNo",SqlDbType.NVarChar).Value = FmeaNo;
			cmd.Parameters.Add("@FmeaDescription",SqlDbType.NVarChar).Value = FmeaDesc;
			cmd.Parameters.Add("@FmeaType",SqlDbType.NVarChar).Value = FmeaType;
			cmd.Parameters.Add("@SystemName",SqlDbType.NVarChar).Value = SysName;
			cmd.Parameters.Add("@DesignResponsibility",SqlDbType.NVarChar).Value = DesignResp;
			cmd.Parameters.Add("@PreparedBy",SqlDbType.NVarChar).Value = PrepBy;
			cmd.Parameters.Add("@ModelYearProgram",SqlDbType.NVarChar).Value = MYP;
			cmd.Parameters.Add("@FmeaStatus",SqlDbType.NVarChar).Value = FmeaStatus;
			cmd.Parameters.Add("@fmeadate",SqlDbType.DateTime).Value = FmeaDt;
			cmd.Parameters.Add("@keydate",SqlDbType.DateTime).Value = KeyDt;
			return cmd;
		}

		/// <summary>
		/// Returns an open reader over attachment rows with no ordering applied. readFmeaAttach
		/// returns an adapter over the same query for filling a DataTable.
		/// </summary>
		public SqlDataReader readFmeaAttachDR(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAAttachments WHERE FmeaID = " + FmeaID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// The adapter is returned unfilled. Because con is already open, a later Fill leaves it
		/// open.
		/// </summary>
		public SqlDataAdapter readFmeaAttach(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAAttachments WHERE FmeaID = " + FmeaID,con);
			dareadDtls=new SqlDataAdapter(cmd);
			return dareadDtls;
		}

		public SqlCommand insertFmeaAttach(int FmeaID,string FileName,string Narration,int DispOrd)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("INSERT INTO tblFMEAAttachments(FmeaID, FileName, Narration, DisplayOrder) VALUES(@FmeaID, @FileName, @Narration, @DisplayOrder)",con);
			cmd.Parameters.Add("@FmeaID",SqlDbType.Int).Value = FmeaID;
			cmd.Parameters.Add("@FileName",SqlDbType.NVarChar).Value = FileName;
			cmd.Parameters.Add("@Narration",SqlDbType.NVarChar).Value = Narration;
			cmd.Parameters.Add("@DisplayOrder",SqlDbType.Int).Value = DispOrd;
			return cmd;
		}

		/// <summary>
		/// Removes only the attachment row matching both the FMEA and the exact file name.
		/// </summary>
		public SqlCommand deleteFmeaAttach(int FmeaID,string FileName)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("DELETE FROM tblFMEAAttachments WHERE FmeaID = " + FmeaID + " AND FileName = @FileName",con);
			cmd.Parameters.Add("@FileName",SqlDbType.NVarChar).Value = FileName;
			return cmd;
		}

		/// <summary>
		/// COUNT returns 0 when the FMEA has no items, so the result is never null. The other
		/// readCount methods behave the same for their parent IDs.
		/// </summary>
		public int readCountItem(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID,con);
			int result = Convert.ToInt32(cmd.ExecuteScalar());
			return result;
		}

		public int readCountCause(int FailureModeID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT COUNT(CauseID) FROM tblFailureModeCause WHERE FailureModeID = " + FailureModeID,con);
			int result = Convert.ToInt32(cmd.ExecuteScalar());
			return result;
		}

		/// <summary>
		/// Items come back sorted by DisplayOrder; the function, requirement and failure-mode
		/// readers below sort their rows the same way.
		/// </summary>
		public SqlDataReader readItemDetails(int FmeaID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID + " ORDER BY DisplayOrder",con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns the single item row for this ItemID, which holds its FmeaID. The reader is empty
		/// if the item does not exist.
		/// </summary>
		public SqlDataReader readFMEAID(int itemid)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFMEAItemMaster WHERE ItemID = " + itemid,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public int readCountFunc(int ItemID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT COUNT(FunctionID) FROM tblItemFunctionMaster WHERE ItemID = " + ItemID,con);
			int result = Convert.ToInt32(cmd.ExecuteScalar());
			return result;
		}

		/// <summary>
		/// Returns the highest ItemID across all FMEAs, or -1 for an empty table. This differs from
		/// readNewFmeaID, which returns 0 in that case.
		/// </summary>
		public int getMaxItemID()
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT MAX(ItemID) FROM tblFMEAItemMaster",con);
			int itemid = 0;
			if(cmd.ExecuteScalar() != DBNull.Value)
   				itemid = Convert.ToInt32(cmd.ExecuteScalar());
			else
				itemid = -1;

			return itemid;
		}

		public SqlDataReader readFuncDetails(int ItemID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblItemFunctionMaster WHERE ItemID = " + ItemID + " ORDER BY DisplayOrder",con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Looks up one function row by its own ID, whereas readFuncDetails lists all functions of
		/// an item.
		/// </summary>
		public SqlDataReader readItemFuncDetails(int FuncID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblItemFunctionMaster WHERE FunctionID = " + FuncID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public int readCountReq(int FuncID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT COUNT(ReqID) FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID,con);
			int result = Convert.ToInt32(cmd.ExecuteScalar());
			return result;
		}

		public SqlDataReader readReqDetails(int FuncID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID + " ORDER BY DisplayOrder",con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Looks up one requirement by ReqID; readReqDetails lists all requirements of a function
		/// in display order.
		/// </summary>
		public SqlDataReader readFuncReqDetails(int ReqID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblFunctionReqMaster WHERE ReqID = " + ReqID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		public int readCountFM(int ReqID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT COUNT(FailureModeID) FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID,con);
			int result = Convert.ToInt32(cmd.ExecuteScalar());
			return result;
		}

		public SqlDataReader readFMDetails(int ReqID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID + " ORDER BY DisplayOrder",con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Looks up one failure mode by its ID; readFMDetails lists every failure mode of a
		/// requirement.
		/// </summary>
		public SqlDataReader readReqFMDetails(int FMID)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("SELECT * FROM tblReqFailureModeMaster WHERE FailureModeID = " + FMID,con);
			readDtls=cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Built unexecuted. The process step ID is stored as text, and DisplayOrder decides where
		/// the item appears in readItemDetails.
		/// </summary>
		public SqlCommand insertNewItem(int FmeaID,string ItemDesc,int DispOrd,string processstepid)
		{
			if(con.State==ConnectionState.Closed)
			{
				con.Open();
			}
			SqlCommand cmd=new SqlCommand("INSERT INTO tblFMEAItemMaster(FmeaID, ItemDescription, DisplayOrder,ProcessStepID) VALUES(@FmeaID, @ItemDescription, @DisplayOrder, @ProcessStepID)",con);
			cmd.Parameters.Add("@FmeaID",SqlDbType.Int).Value = FmeaID;
			cmd.Parameters.Add("@ItemDescription",SqlDbType.NVarChar).Value= ItemDesc;
			cmd.Parameters.Add("@DisplayOrder",SqlDbType.Int).Value = DispOrd;
			cmd.Parameters.Add("@ProcessStepID",SqlDbType.NVarChar).Value = processstepid;
			return cmd;
		}
	}
}

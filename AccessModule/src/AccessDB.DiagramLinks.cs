/*
 * Builds and runs OleDb queries against an Access database for process diagrams
 * (tblPDiagramMaster, tblPDiagram), their links to FMEAs (tblPDLinkage, tblDFMEALinkage), FEB
 * diagrams (tblFEBMaster, tblFEBLinkage), session notes and tool locks. Every method first opens
 * the shared connection con if it is closed, and none of them close it again. Lookups and counts
 * call ExecuteScalar at once and return the value. Reads call ExecuteReader, return the reader and
 * also store it in the shared field readDtls, which therefore holds only the most recent reader.
 * Inserts, updates and deletes only build an OleDbCommand bound to con and hand it back, so
 * nothing changes until the caller executes it. OleDb binds parameters by position rather than by
 * name, so each method adds its parameters in the order their placeholders appear in the SQL.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using ADOX;
using ADODB;

namespace AccessModule
{
	public partial class AccessDB
	{	
		//Read Pdiagram Name
		public string getPdiagName(int pid)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// The integer pid is spliced directly into the SQL text, so no parameter is needed
			// here.
			OleDbCommand command = new OleDbCommand("SELECT PDiagramName FROM tblPDiagramMaster WHERE PID = " + pid, con);

			//execute the command
			String result = Convert.ToString(command.ExecuteScalar());
			// ExecuteScalar yields null when no master row has this PID, and Convert.ToString
			// turns that into an empty string rather than throwing.
			return result;
		}

		//Get Max PID
		public int getMaxPID()
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// MAX over an empty table still returns one row holding NULL, which is read as 0
			// here, so an empty tblPDiagramMaster gives 0.
			OleDbCommand command = new OleDbCommand("SELECT MAX(PID) AS CurrPID FROM tblPDiagramMaster", con);

			//execute the command
			object max = command.ExecuteScalar();
			// Convert.ToInt32 would throw on DBNull, so that case is caught first. For example,
			// rows with PID 3 and 7 give 7, and an empty table gives 0.
			int result = (max == null || max == DBNull.Value) ? 0 : Convert.ToInt32(max);
			return result;
		}

		//PDiagram Linkage with FMEA
		public int getPdiagLinkage(int pid)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// COUNT always returns exactly one row, so the result is 0 rather than null when the
			// diagram has no linkage rows. For example, two tblPDLinkage rows with PID 4 give 2.
			OleDbCommand command = new OleDbCommand("SELECT COUNT(PID) FROM tblPDLinkage WHERE PID = " + pid, con);
			
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//Delete PdiagLinkage - should not delete the PD master, just Linkage
		public OleDbCommand deletePdiagLinkage(int pid, int fmid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();

			// Removes only the rows that match both the diagram and the failure mode.
			// tblPDiagramMaster is not touched, and the command runs only when the caller executes
			// it.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblPDLinkage WHERE PID = " + pid + " AND FMID = " + fmid, con);

			return command;
		}

		//Delete PdiagLinkage - should not delete the PD master, just Linkage
		public OleDbCommand delete_PdiagLinkage(int fmeaid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();

			// Clears every diagram linkage of one FMEA, whatever PID or FMID those rows carry.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblPDLinkage WHERE  FMEAID = " + fmeaid, con);

			return command;
		}

		//Delete PdiagLinkage - should not delete the PD master, just Linkage
		public OleDbCommand deletePdiag(int pid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// This overload removes the linkage rows of the diagram for all FMEAs. The
			// two-argument overload below narrows the delete to one FMEA.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblPDLinkage WHERE PID = " + pid, con);

			return command;
		}

		//Delete PdiagLinkage of one FMEA
		public OleDbCommand deletePdiag(int pid, int fmeaid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();

			// This command mixes the two styles: pid is concatenated into the text, and fmeaid
			// goes through the single positional placeholder.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblPDLinkage WHERE PID = " + pid + " AND FMEAID = @FMEAID", con);
			// Only one parameter is added because the SQL has only one placeholder. Adding another
			// here would not line up with the text.
			command.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;

			return command;
		}

		//Delete PdiagMaster
		public OleDbCommand deletePdiagMaster(int pid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Deletes only the master row. The tblPDiagram data rows and tblPDLinkage rows that
			// share this PID are left in place, so deleteDataPDiagram and deletePdiag handle those
			// separately.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblPDiagramMaster WHERE PID = " + pid, con);

			return command;
		}

        //Update PdiagMaster
        public OleDbCommand updateMasterPDiagram(int pid, string pdiagramname, byte[] pdiagramimage, int priviledge)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();

            // The three placeholders appear in the order name, image, privilege, and the
            // parameters below are added in that same order, because OleDb matches them by
            // position.
            OleDbCommand command = new OleDbCommand("UPDATE tblPDiagramMaster SET PDiagramName = @PDiagramName, PDiagramImage = @PDiagramImage, Priviledge = @Priviledge WHERE PID = " + pid, con);
            // A null name is passed through unchanged here, unlike the read methods, which replace
            // null with an empty string.
            command.Parameters.Add("@PDiagramName", OleDbType.VarChar).Value = pdiagramname;

            // A non-null image is bound as LongVarBinary sized to its byte length. A null image
            // stores DBNull, which clears the column instead of leaving the old picture.
            if (pdiagramimage != null)
                command.Parameters.Add("@PDiagramImage", OleDbType.LongVarBinary, pdiagramimage.Length).Value = pdiagramimage;
            else
                command.Parameters.Add("@PDiagramImage", OleDbType.LongVarBinary).Value = DBNull.Value;

            command.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;

            return command;
        }

		//Delete Pdiagram data
		public OleDbCommand deleteDataPDiagram(int pid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Removes the diagram's data rows from tblPDiagram. The master row in
			// tblPDiagramMaster is removed by a separate command.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblPDiagram WHERE PID = " + pid, con);

			return command;
		}

		//Delete PdiagMaster
		public OleDbCommand deleteMasterPDiagram(int pid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// This runs the same statement as deletePdiagMaster. Either one can be used to remove
			// the master row.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblPDiagramMaster WHERE PID = " + pid, con);

			return command;
		}

		//Selected Pdiagram Details
		public OleDbDataReader Read_PdiagramMaster(string pdname)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			OleDbCommand command = new OleDbCommand("Select * from tblPDiagramMaster where PDiagramName = @PDiagramName", con);
			// A null name is replaced with an empty string, so the parameter always carries a
			// value and the query matches only rows whose name is empty.
			command.Parameters.Add("@PDiagramName", OleDbType.VarChar).Value = pdname ?? string.Empty;
			
			// The reader stays open on con after this returns, and the caller reads and closes it.
			// The next read method replaces readDtls.
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Selected Pdiagram Details
		public OleDbDataReader Read_AllPdiagramMaster()
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Returns every master row with all its columns, in no guaranteed order because the
			// SQL has no ORDER BY.
			OleDbCommand command = new OleDbCommand("Select * from tblPDiagramMaster", con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Selected Pdiagram Details
		public OleDbDataReader ReadActualData_Pdiagram(int pid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Reads the data rows of one diagram from tblPDiagram, not the master record.
			OleDbCommand command = new OleDbCommand("Select * from tblPDiagram where PID = "+pid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}
		
		//Read Image for selected Pdiagram
		public OleDbCommand ReadImagePDiagramMaster(string pdname)
		{
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Selects only the image column for the diagram with this name.
			OleDbCommand command = new OleDbCommand("SELECT PDiagramImage FROM tblPDiagramMaster WHERE PDiagramName = @PDiagramName", con);
			command.Parameters.Add("@PDiagramName", OleDbType.VarChar).Value = pdname ?? string.Empty;
						
			// Unlike the reader methods, this returns the command unexecuted, so the caller
			// chooses how to read the binary value, for example with ExecuteScalar.
			return command;
		}

		//Selected Pdiagram Details
		public OleDbDataReader Read_Pdiagram(string factortype, int pid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// FactorType goes through the one positional placeholder, and pid is concatenated, so
			// only one parameter follows.
			OleDbCommand command = new OleDbCommand("SELECT * FROM tblPDiagram WHERE FactorType = @FactorType AND PID = " + pid, con);
			command.Parameters.Add("@FactorType", OleDbType.VarChar).Value = factortype ?? string.Empty;
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Selected Pdiagram Details
		public OleDbDataReader Read_AllPdiagramName()
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Only the name column is returned, which is enough to fill a list of diagram names.
			OleDbCommand command = new OleDbCommand("Select PDiagramName from tblPDiagramMaster", con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//insert PDLinkages
		public OleDbCommand InsertPDLinkage(int pid, int pdrecordid, int fmid, int fmeaid)
		{
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// Creates a full linkage row tying a diagram record to a failure mode within an FMEA.
			// The four parameters follow the column order.
			OleDbCommand command = new OleDbCommand("INSERT INTO tblPDLinkage(PID, PDRecordID, FMID,FMEAID) VALUES(@PID, @PDRecordID, @FMID,@FMEAID)", con);
			command.Parameters.Add("@PID", OleDbType.Integer).Value = pid;			
			command.Parameters.Add("@PDRecordID", OleDbType.Integer).Value = pdrecordid;
			command.Parameters.Add("@FMID", OleDbType.Integer).Value = fmid;	
			command.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;	

			return command;
		}

		//insert PDLinkages
		public OleDbCommand Insert_PDLinkage(int pid, int fmeaid)
		{
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// This shorter insert fills only PID and FMEAID. PDRecordID and FMID are left to the
			// table's defaults, which links the diagram to the FMEA as a whole.
			OleDbCommand command = new OleDbCommand("INSERT INTO tblPDLinkage(PID,FMEAID) VALUES(@PID,@FMEAID)", con);
			command.Parameters.Add("@PID", OleDbType.Integer).Value = pid;			
			command.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;	

			return command;
		}

		//Read PDLinkages
		public OleDbDataReader Read_PDLinkage(int pid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Reads all linkage rows of one diagram across every FMEA.
			OleDbCommand command = new OleDbCommand("Select * from tblPDLinkage where PID = " + pid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Read all PDLinkages  
		public OleDbDataReader Read_AllPdiagLinkage(int fmeaid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Reads all diagram linkage rows of one FMEA. The caller takes PID or FMID from each
			// row as needed.
			OleDbCommand command = new OleDbCommand("Select * from tblPDLinkage where FMEAID = " + fmeaid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}
		//Count selected PDLinkages
		public int getFMStatus(int fmid, int fmeaid)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// Counts linkage rows for the failure mode within this FMEA. A result above 0 means
			// the failure mode is linked to at least one diagram.
			OleDbCommand command = new OleDbCommand("SELECT COUNT(FMID) FROM tblPDLinkage WHERE FMID = " + fmid + " AND FMEAID = " + fmeaid, con);
			
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//Read selected PDLinkages
		public int getFMIDLinkage(int fmid, int fmeaid)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// If several rows match, ExecuteScalar returns only the PID of the first one, in no
			// set order. No match gives null, which Convert.ToInt32 turns into 0.
			OleDbCommand command = new OleDbCommand("SELECT PID FROM tblPDLinkage WHERE FMID = " + fmid + " AND FMEAID = " + fmeaid, con);
			
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//Read PDiagramMaster for search
		public OleDbDataReader Search_PdiagName(string searchfor)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			OleDbCommand command = new OleDbCommand("Select PDiagramName from tblPDiagramMaster where PDiagramName LIKE @SearchFor", con);
			// No wildcards are added here, so the caller must build the pattern inside searchfor.
			// Without any, LIKE works as an exact comparison.
			command.Parameters.Add("@SearchFor", OleDbType.VarChar).Value = searchfor ?? string.Empty;
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Count PDiagrams of user
		public int getPdiagUser(int userid)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// Counts the master diagrams whose UserID matches. No owned diagrams gives 0.
			OleDbCommand command = new OleDbCommand("SELECT COUNT(PID) FROM tblPDiagramMaster WHERE UserID = " + userid, con);
			
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//Delete PdiagLinkage - selected pdiagram should not delete the PD master, just Linkage
		public OleDbCommand deletePdiagramLinkage(int pdrecordid, int fmid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Targets linkage rows by the diagram record instead of the whole diagram, so links of
			// other records in the same diagram remain.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblPDLinkage WHERE PDRecordID = " + pdrecordid + " AND FMID = " + fmid, con);

			return command;
		}

		//insert DFMEALinkages
		public OleDbCommand InsertDFMEALinkage(int fmeaid, int causeid, int fmid, int pfmeaid)
		{
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// The four parameters match the column order FMEAID, CauseID, FMID, PFMEAID.
			OleDbCommand command = new OleDbCommand("INSERT INTO tblDFMEALinkage(FMEAID, CauseID, FMID,PFMEAID) VALUES(@FMEAID, @CauseID, @FMID,@PFMEAID)", con);
			command.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;			
			command.Parameters.Add("@CauseID", OleDbType.Integer).Value = causeid;
			command.Parameters.Add("@FMID", OleDbType.Integer).Value = fmid;	
			command.Parameters.Add("@PFMEAID", OleDbType.Integer).Value = pfmeaid;	

			return command;
		}
		
		//Read all DFMEALinkages  
		public OleDbDataReader Read_DFMEALinkage(int fmeaid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// The argument is compared with PFMEAID, not FMEAID, so this returns the linkage rows
			// stored under that FMEA as the PFMEAID side.
			OleDbCommand command = new OleDbCommand("Select * from tblDFMEALinkage where PFMEAID = " + fmeaid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Get FMEA ID by description
		public int getFMEAID(string fmeades)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Matches on the description text. When no FMEA has it, the null scalar converts to 0.
			// When several share it, only the first FmeaID is returned.
			OleDbCommand command = new OleDbCommand("SELECT FmeaID FROM tblFMEAMaster WHERE FmeaDescription = @FmeaDescription", con);
			command.Parameters.Add("@FmeaDescription", OleDbType.VarChar).Value = fmeades ?? string.Empty;

			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//Count DFMEA linkages of failure mode
		public int getCauseStatus(int fmid, int fmeaid)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// As in getCauseDetails-style counts, the FMEA argument is compared with PFMEAID. The
			// count is 0 when the failure mode has no DFMEA linkage.
			OleDbCommand command = new OleDbCommand("SELECT COUNT(FMID) FROM tblDFMEALinkage WHERE FMID = " + fmid + " AND PFMEAID = " + fmeaid, con);
			
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//Get linked DFMEA of failure mode
		public int getCauseIDLinkage(int fmid, int fmeaid)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// Returns the FMEAID stored on the first matching DFMEA linkage row, or 0 when none
			// matches.
			OleDbCommand command = new OleDbCommand("SELECT FMEAID FROM tblDFMEALinkage WHERE FMID = " + fmid + " AND PFMEAID = " + fmeaid, con);
			
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}
		//Read FMEAMaster for search
		public OleDbDataReader Search_DFMEAName(string searchfor, string fmeatype)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Both conditions are parameters, added in the order SearchFor then FmeaType to match
			// the SQL. The caller supplies any LIKE wildcards.
			OleDbCommand command = new OleDbCommand("Select FmeaDescription from tblFMEAMaster where FmeaDescription LIKE @SearchFor AND FmeaType = @FmeaType", con);
			command.Parameters.Add("@SearchFor", OleDbType.VarChar).Value = searchfor ?? string.Empty;
			command.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = fmeatype ?? string.Empty;
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Get DFMEA name
		public string getDFMEAName(int dfmeaid)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// An unknown id yields an empty string, because Convert.ToString maps a null scalar
			// that way.
			OleDbCommand command = new OleDbCommand("SELECT FmeaDescription FROM tblFMEAMaster WHERE FmeaID = " + dfmeaid, con);
			
			//execute the command
			string result = Convert.ToString(command.ExecuteScalar());
			return result;
		}

		//Get FMEA number
		public string getFMEANumber(int fmeaid)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// Reads FmeaNo as text. A missing row likewise gives an empty string.
			OleDbCommand command = new OleDbCommand("SELECT FmeaNo FROM tblFMEAMaster WHERE FmeaID = " + fmeaid, con);
			
			//execute the command
			string result = Convert.ToString(command.ExecuteScalar());
			return result;
		}


		//Get DFMEA ID by name
		public int getDfmeaId(string dfmeaname)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// This is the same query as getFMEAID, with the same behaviour: 0 when no description
			// matches.
			OleDbCommand command = new OleDbCommand("SELECT FmeaID FROM tblFMEAMaster WHERE FmeaDescription = @FmeaDescription", con);
			command.Parameters.Add("@FmeaDescription", OleDbType.VarChar).Value = dfmeaname ?? string.Empty;
			
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//Read FMEAMaster names by type
		public OleDbDataReader Read_AllDFMEAName(string fmeatype)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Lists FMEA descriptions filtered by type text, with null passed as an empty string.
			OleDbCommand command = new OleDbCommand("Select FmeaDescription from tblFMEAMaster WHERE FmeaType = @FmeaType", con);
			command.Parameters.Add("@FmeaType", OleDbType.VarChar).Value = fmeatype ?? string.Empty;
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Delete DFMEALinkages of failure mode
		public OleDbCommand deleteDFMEALinkages(int fmid, int dfmeaid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Removes every DFMEA linkage of the failure mode stored under this PFMEAID, whatever
			// cause each row carries.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblDFMEALinkage WHERE FMID = " + fmid + " AND PFMEAID = " + dfmeaid, con);
			
			return command;
		}

		//Delete DFMEALinkage of cause
		public OleDbCommand deleteDFMEALinkage(int causeid, int fmid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// This narrower delete keys on cause and failure mode and ignores PFMEAID, so a
			// matching pair is removed under every FMEA.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblDFMEALinkage WHERE CauseID = " + causeid + " AND FMID = " + fmid, con);

			return command;
		}

		//insert tblFEBMaster
		public OleDbCommand InsertMasterDataFEBDiagram(int type, string name, string data, int creator, int priviledge, int userid)
		{
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// FEBID is not in the column list, so the new row's id comes from the table.
			// getMaxFEBID can read it back afterwards. The column is spelled Creater, and the
			// parameter name follows it.
			OleDbCommand command = new OleDbCommand("INSERT INTO tblFEBMaster(Type, Name, Data, Creater,Priviledge,UserID) VALUES(@Type, @Name, @Data, @Creater,@Priviledge,@UserID)", con);
			command.Parameters.Add("@Type", OleDbType.Integer).Value = type;
			command.Parameters.Add("@Name", OleDbType.VarChar).Value = name;
			command.Parameters.Add("@Data", OleDbType.VarChar).Value = data;
			command.Parameters.Add("@Creater", OleDbType.Integer).Value = creator;
			command.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
			command.Parameters.Add("@UserID", OleDbType.Integer).Value = userid;
			
			return command;
		}

		//insert tblFEBMaster -- for updating the record, will update a new record with updated content
		public OleDbCommand InsertMasterDataFEBDiagram_Update(int febid, int type, string name, string data, int creator, int priviledge, int userid)
		{
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// Same as InsertMasterDataFEBDiagram, but FEBID is written explicitly so the new row
			// carries the caller's id. FEBID is added first to match its placeholder position.
			OleDbCommand command = new OleDbCommand("INSERT INTO tblFEBMaster(FEBID,Type, Name, Data, Creater,Priviledge,UserID) VALUES(@FEBID,@Type, @Name, @Data, @Creater,@Priviledge,@UserID)", con);
			command.Parameters.Add("@FEBID", OleDbType.Integer).Value = febid;			
			command.Parameters.Add("@Type", OleDbType.Integer).Value = type;
			command.Parameters.Add("@Name", OleDbType.VarChar).Value = name;
			command.Parameters.Add("@Data", OleDbType.VarChar).Value = data;
			command.Parameters.Add("@Creater", OleDbType.Integer).Value = creator;
			command.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
			command.Parameters.Add("@UserID", OleDbType.Integer).Value = userid;
			
			return command;
		}
		
		//Read  FEB data by name (string) and type (integer)
		public OleDbDataReader Read_FEBData(string febname, int type)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Name is bound as the single placeholder, and the integer type is concatenated into
			// the text.
			OleDbCommand command = new OleDbCommand("Select * from tblFEBMaster where Name = @Name AND Type = " + type, con);
			command.Parameters.Add("@Name", OleDbType.VarChar).Value = febname ?? string.Empty;
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Read selected FEB
		public OleDbDataReader Read_FEBContent(int febid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Reads the full FEB row by its id. An unknown id gives a reader with no rows.
			OleDbCommand command = new OleDbCommand("Select * from tblFEBMaster where FEBID = " + febid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}
		
		//Get FEBID for specified
		public int getFEBID (string febname, int type)
		{
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// Returns the first matching FEBID. A name and type pair with no row gives 0.
			OleDbCommand command = new OleDbCommand("SELECT FEBID FROM tblFEBMaster WHERE Name = @Name AND Type = " + type, con);
			command.Parameters.Add("@Name", OleDbType.VarChar).Value = febname ?? string.Empty;

			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//Read FEBMaster by name and type
		public int Read_FEBMaster(string febname, int type)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// This is the same query and result as getFEBID, reached under a different name.
			OleDbCommand command = new OleDbCommand("Select FEBID from tblFEBMaster where Name = @Name AND Type = " + type, con);
			command.Parameters.Add("@Name", OleDbType.VarChar).Value = febname ?? string.Empty;
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//update MasterData FEBDiagram
		public OleDbCommand UpdateMasterFEB(int febid,int type, string name, string data, int priviledge)
		{
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// FEBID is concatenated into the WHERE clause. The four SET parameters are added in
			// placeholder order. The Creater and UserID columns are not changed.
			OleDbCommand command = new OleDbCommand("UPDATE tblFEBMaster SET Type = @Type, Name = @Name, Data = @Data, Priviledge = @Priviledge WHERE FEBID = " + febid, con);
			command.Parameters.Add("@Type", OleDbType.Integer).Value = type;
			command.Parameters.Add("@Name", OleDbType.VarChar).Value = name;
			command.Parameters.Add("@Data", OleDbType.VarChar).Value = data;
			command.Parameters.Add("@Priviledge", OleDbType.Integer).Value = priviledge;
			
			return command;
		}

		//Read FEB names by type
		public OleDbDataReader Read_AllBdiagram(int type)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Returns only the names of the FEB diagrams of one type.
			OleDbCommand command = new OleDbCommand("Select Name from tblFEBMaster where Type = " + type, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Read all FEB data by type (integer)
		public OleDbDataReader Read_AllFEB(int type)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
					
			// The same filter as Read_AllBdiagram, but with every column.
			OleDbCommand command = new OleDbCommand("Select * from tblFEBMaster where Type = " + type, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Read FEBLinkages of FMEA
		public OleDbDataReader Read_AllFEBLinkage(int fmeaid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Reads the FEB linkage rows of one FMEA.
			OleDbCommand command = new OleDbCommand("Select * from tblFEBLinkage where FMEAID = " + fmeaid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Read FEBLinkages  
		public OleDbDataReader Read_FEBLinkage(int febid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Reads every FMEA linkage of one FEB diagram.
			OleDbCommand command = new OleDbCommand("Select * from tblFEBLinkage where FEBID = " + febid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Insert FEBLinkages  
		public OleDbCommand Insert_FEBLinkage(int febid, int fmeaid)
		{					
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// Adds one FEB-to-FMEA link. Nothing here stops the same pair from being inserted
			// twice.
			OleDbCommand command = new OleDbCommand("INSERT INTO tblFEBLinkage(FEBID,FMEAID) VALUES(@FEBID,@FMEAID)", con);
			command.Parameters.Add("@FEBID", OleDbType.Integer).Value = febid;			
			command.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;

			return command;
		}

		//FEB Linkage with FMEA
		public int getFEBLinkage(int febid)
		{		
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// The count of links for this FEB. 0 means no FMEA refers to it.
			OleDbCommand command = new OleDbCommand("SELECT COUNT(FEBID) FROM tblFEBLinkage WHERE FEBID = " + febid, con);
			
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//Delete FEBLinkage
		public OleDbCommand deleteFEB_Linkage(int febid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Removes the links of this FEB for all FMEAs. The overload below limits the delete to
			// one FMEA.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblFEBLinkage WHERE FEBID = " + febid, con);
						
			return command;
		}

		//Delete FEBLinkage of one FMEA
		public OleDbCommand deleteFEB_Linkage(int febid, int fmeaid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();

			// febid is concatenated, and fmeaid is the single positional parameter, so only one
			// parameter is added.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblFEBLinkage WHERE FEBID = " + febid + " AND FMEAID = @FMEAID", con);
			command.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;

			return command;
		}

		//Delete FEBMaster
		public OleDbCommand deleteMasterFEB(int febid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Deletes only the FEB master row. Its tblFEBLinkage rows are removed by
			// deleteFEB_Linkage.
			OleDbCommand command = new OleDbCommand("DELETE * FROM tblFEBMaster WHERE FEBID = " + febid, con);
						
			return command;
		}

		//Get FEB name
		public string getFEBName(int id)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// An unknown id gives an empty string.
			OleDbCommand command = new OleDbCommand("SELECT Name FROM tblFEBMaster WHERE FEBID = " + id, con);
			
			//execute the command
			string result = Convert.ToString(command.ExecuteScalar());
			return result;
		}

		//Get Max FEBID
		public int getMaxFEBID()
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// As with getMaxPID, an empty tblFEBMaster yields DBNull, which is read as 0.
			OleDbCommand command = new OleDbCommand("SELECT MAX(FEBID) AS CurrFEBID FROM tblFEBMaster", con);

			//execute the command
			object max = command.ExecuteScalar();
			// With FEBIDs 2 and 9 present, this returns 9. An empty table gives 0 instead of
			// throwing on DBNull.
			int result = (max == null || max == DBNull.Value) ? 0 : Convert.ToInt32(max);
			return result;
		}

		//Count FEBs of user by type
		public int getFEBUser(int userid, int type)
		{			   
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();
										
			// For example, getFEBUser(5, 2) counts the rows with Type 2 and UserID 5.
			OleDbCommand command = new OleDbCommand("SELECT COUNT(FEBID) FROM tblFEBMaster WHERE Type = " + type + " AND UserID = " + userid, con);
			
			//execute the command
			int result = Convert.ToInt32(command.ExecuteScalar());
			return result;
		}

		//insert tblCurrentSessionNotes
		public OleDbCommand InsertCurrentSession(int fmeaid, string datetime, string notes)
		{
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// The date is bound as text, so the caller decides its format, and that format is what
			// gets stored.
			OleDbCommand command = new OleDbCommand("INSERT INTO tblCurrentSessionNotes(FMEAID,CurrentDate,Notes) VALUES(@FMEAID, @CurrentDate, @Notes)", con);
			command.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
			command.Parameters.Add("@CurrentDate", OleDbType.VarChar).Value = datetime;			
			command.Parameters.Add("@Notes", OleDbType.VarChar).Value = notes;			
			
			return command;
		}

		//insert tblFMEASession
		public OleDbCommand InsertFMEASession(int fmeaid, string datetime, string notes)
		{
			//check connection to table
			if (con.State == ConnectionState.Closed)
				con.Open();

			// The same shape as InsertCurrentSession, but it writes to tblFMEASessionNotes with an
			// FMEADate column.
			OleDbCommand command = new OleDbCommand("INSERT INTO tblFMEASessionNotes(FMEAID,FMEADate,Notes) VALUES(@FMEAID,@FMEADate,@Notes)", con);
			command.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
			command.Parameters.Add("@FMEADate", OleDbType.VarChar).Value = datetime;			
			command.Parameters.Add("@Notes", OleDbType.VarChar).Value = notes;			
			
			return command;
		}

		//Read from current session
		public OleDbDataReader ReadCurrentSession(int fmeaid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Reads the current-session notes of one FMEA, in no set order.
			OleDbCommand command = new OleDbCommand("Select * from tblCurrentSessionNotes where FMEAID = " + fmeaid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Read from FMEA session
		public OleDbDataReader ReadFMEASession(int fmeaid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// FMEADate sorts descending, so the latest entries come first if the stored date
			// format sorts in time order.
			OleDbCommand command = new OleDbCommand("Select * from tblFMEASessionNotes where FMEAID = " + fmeaid + " ORDER BY FMEADate DESC", con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Delete records in current session
		public OleDbCommand DeleteCurrentSession(int fmeaid)
		{			   
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Clears all current-session notes of the FMEA. Here fmeaid is bound as a parameter
			// rather than concatenated.
			OleDbCommand command = new OleDbCommand("Delete * from tblCurrentSessionNotes where FMEAID = @FMEAID", con);
			command.Parameters.Add("@FMEAID", OleDbType.Integer).Value = fmeaid;
						
			return command;
		}

		
		//Read all lock
		public OleDbDataReader Read_Alllock(int typeid, int toolid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Reads the lock rows that match both the tool type and the tool id.
			OleDbCommand command = new OleDbCommand("SELECT * FROM tblLock WHERE ToolType = " + typeid + " AND ToolID = " + toolid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Read all locks
		public OleDbDataReader Read_locks()
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Returns every row of tblLock without any filter.
			OleDbCommand command = new OleDbCommand("Select * from tblLock", con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}

		//Read specific lock
		public OleDbDataReader Read_lock(int toolid)
		{					
			if (con.State == ConnectionState.Closed)
				con.Open();
			
			// Filters on ToolID alone, so rows of different tool types that share this id are all
			// returned.
			OleDbCommand command = new OleDbCommand("Select * from tblLock where ToolID = " + toolid, con);
			
			readDtls = command.ExecuteReader();
			return readDtls;
		}
		

	}
	
}

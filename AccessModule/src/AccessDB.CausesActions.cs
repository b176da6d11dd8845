/*
 * Gives the program its SQL access to a Jet/Access database through one shared OleDb connection.
 * It covers failure-mode attachments, effects, causes, actions, the three rating master tables,
 * users, core teams and cross-table text searches. Each method first opens the shared connection
 * if it is closed and then builds one command. Read methods execute at once and return a data
 * reader that is also stored in the shared readDtls field, so each read overwrites the previous
 * reference there. Write methods only build and return the command, and the caller must execute
 * it.
 */
using System;
using System.Data;
using ADOX;
using System.Data.OleDb;

namespace AccessModule
{
	public partial class AccessDB
	{
		/// <summary>
		/// Returns the attachment rows of one failure mode within one FmeaID, with both ids
		/// concatenated into the WHERE clause. The reader is left open for the caller, who should
		/// close it when done.
		/// </summary>
		public OleDbDataReader readFMAttach(int FmeaID, int FMID)
		{
			// Only the Closed state triggers Open, so an already open connection is reused and
			// stays open after the method returns.
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeAttachments WHERE FmeaID = " + FmeaID + " AND FailureModeID = " + FMID, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Builds but does not execute the insert, so no row exists until the caller executes the
		/// returned command. AttachDate is bound as VarChar, so the date is stored in whatever text
		/// format the caller passes.
		/// </summary>
		public OleDbCommand insertFMAttach(int FmeaID, int FMID, string FileName, string Narration, string AttachDt, int DispOrd)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFailureModeAttachments(FmeaID, FailureModeID, FileName, Narration, AttachDate, DisplayOrder) VALUES(@FmeaID, @FailureModeID, @FileName, @Narration, @AttachDate, @DisplayOrder)", con);
			// OleDb binds parameters by position, not by name, so these Add calls must follow the
			// order of the VALUES placeholders. Swapping two lines would store each value in the
			// other's column.
			cmd.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;	
			cmd.Parameters.Add("@FailureModeID", OleDbType.Integer).Value = FMID;
			// Unlike the update methods below, the insert methods pass null strings through
			// unchanged instead of replacing them with an empty string.
			cmd.Parameters.Add("@FileName", OleDbType.VarChar).Value = FileName;
			cmd.Parameters.Add("@Narration", OleDbType.VarChar).Value = Narration;
			cmd.Parameters.Add("@AttachDate", OleDbType.VarChar).Value = AttachDt;
			cmd.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
			return cmd;
		}

		/// <summary>
		/// Targets a single named attachment. The two ids are concatenated as numbers, while the
		/// file name, the only free text in the statement, goes in as a parameter.
		/// </summary>
		public OleDbCommand deleteFMAttach(int FmeaID, int FMID, string FileName)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			// DELETE * FROM is the Jet/Access form of DELETE. All three conditions must match, so
			// a file name under a different FmeaID or failure mode is left alone.
			OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblFailureModeAttachments WHERE FmeaID = " + FmeaID + " AND FailureModeID = " + FMID + " AND FileName = @FileName", con);
			// A null name becomes an empty string, which matches only rows whose FileName is
			// itself empty.
			cmd.Parameters.Add("@FileName", OleDbType.VarChar).Value = FileName ?? string.Empty;
			return cmd;
		}

		/// <summary>
		/// Reads the whole severity master table, unfiltered and unordered. The next two methods do
		/// the same for the occurrence and detection master tables.
		/// </summary>
		public OleDbDataReader readSeverityMasterD()
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblDSeverityMaster", con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		public OleDbDataReader readOccuranceMasterD()
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblDOccurrenceMaster", con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		public OleDbDataReader readDetectionMasterD()
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblDDetectionMaster", con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Effects of one failure mode come back in ascending DisplayOrder. For example, rows
		/// stored with orders 3, 1, 2 are returned as 1, 2, 3.
		/// </summary>
		public OleDbDataReader readEffect(int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeEffect WHERE FailureModeID = " + FMID + " ORDER BY DisplayOrder", con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// COUNT always returns exactly one row, so a failure mode with no effects yields 0 rather
		/// than a null.
		/// </summary>
		public int readCountEffect(int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT COUNT(EffectID) FROM tblFailureModeEffect WHERE FailureModeID = " + FMID, con);
			
			int countEffect = Convert.ToInt32(cmd.ExecuteScalar());
			return countEffect;
		}

		/// <summary>
		/// Fetches one effect by EffectID alone, with no failure-mode filter and no ordering.
		/// </summary>
		public OleDbDataReader readFMEffect(int effectid)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeEffect WHERE EffectID = " + effectid, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Causes of one failure mode, sorted by DisplayOrder like readEffect.
		/// </summary>
		public OleDbDataReader readCause(int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeCause WHERE FailureModeID = " + FMID + " ORDER BY DisplayOrder", con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// One cause by CauseID; readCauseDetails below runs the identical query.
		/// </summary>
		public OleDbDataReader readFMCause(int causeid)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeCause WHERE CauseID = " + causeid, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Actions of one cause in DisplayOrder.
		/// </summary>
		public OleDbDataReader readAction(int CauseID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE CauseID = " + CauseID + " ORDER BY DisplayOrder", con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Every action row carrying this FmeaID, across all causes, in no guaranteed order.
		/// </summary>
		public OleDbDataReader readActionFMEA(int fmeaid)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + fmeaid, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// One action row by ActionID.
		/// </summary>
		public OleDbDataReader readCauseAction(int Actionid)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblCauseAction WHERE ActionID = " + Actionid, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		public OleDbDataReader readCauseDetails(int CauseID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeCause WHERE CauseID = " + CauseID, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}
		
		/// <summary>
		/// Builds the insert for one effect; the four parameters are added in the same order as the
		/// VALUES placeholders.
		/// </summary>
		public OleDbCommand insertNewEffect(int FMID, string EffDesc, int Severity, int DispOrd)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFailureModeEffect(FailureModeID, EffectDescription, EffSeverity, DisplayOrder) VALUES(@FailureModeID, @EffectDescription, @EffSeverity, @DisplayOrder)", con);
			cmd.Parameters.Add("@FailureModeID", OleDbType.Integer).Value = FMID;
			cmd.Parameters.Add("@EffectDescription", OleDbType.VarChar).Value = EffDesc;
			cmd.Parameters.Add("@EffSeverity", OleDbType.Integer).Value = Severity;
			cmd.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
			return cmd;
		}
		
		/// <summary>
		/// Only the description is a parameter, and the integers are spliced in as text. For
		/// example, newSeverity 7, EffectID 12 and FMID 3 give "EffSeverity = 7 WHERE EffectID = 12
		/// AND FailureModeID = 3".
		/// </summary>
		public OleDbCommand updateEffectDtls(string newEffDesc, int newSeverity, int EffectID, int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("UPDATE tblFailureModeEffect SET EffectDescription = @EffectDescription, EffSeverity = " + newSeverity + 
				" WHERE EffectID = " + EffectID + " AND FailureModeID = " + FMID, con);
			// Replacing null with an empty string means the single parameter always carries a
			// value.
			cmd.Parameters.Add("@EffectDescription", OleDbType.VarChar).Value = newEffDesc ?? string.Empty;
			return cmd;
		}

		/// <summary>
		/// Both ids must match, so an EffectID paired with the wrong FMID deletes nothing.
		/// </summary>
		public OleDbCommand deleteEffect(int EffectID, int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblFailureModeEffect WHERE EffectID = " + EffectID + " AND FailureModeID = " + FMID, con);
			return cmd;
		}

		/// <summary>
		/// Writes only the RPN column of one cause. The value comes from the caller and is not
		/// computed here.
		/// </summary>
		public OleDbCommand updateCauseRPN(int newRPN, int CauseID, int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("UPDATE tblFailureModeCause SET RPN = " + newRPN + " WHERE CauseID = " + CauseID + " AND FailureModeID = " + FMID , con);
			return cmd;
		}

		/// <summary>
		/// Builds the insert for one cause, with its description, both controls, occurrence and
		/// detection ratings, RPN and display order.
		/// </summary>
		public OleDbCommand insertNewCause(int FMID, string CauDesc, string PrevCtrl, int CauOcc, string DetCtrl, int CauDet, int RPN, int DispOrd)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFailureModeCause(FailureModeID, CauseDescription, PrevControl, Occurance, DetControl, Detection, RPN, DisplayOrder) VALUES(@FailureModeID, @CauseDescription, @PrevControl, @Occurance, @DetControl, @Detection, @RPN, @DisplayOrder)", con);
			cmd.Parameters.Add("@FailureModeID", OleDbType.Integer).Value = FMID;
			cmd.Parameters.Add("@CauseDescription", OleDbType.VarChar).Value = CauDesc;
			cmd.Parameters.Add("@PrevControl", OleDbType.VarChar).Value = PrevCtrl;
			cmd.Parameters.Add("@Occurance", OleDbType.Integer).Value = CauOcc;
			cmd.Parameters.Add("@DetControl", OleDbType.VarChar).Value = DetCtrl;
			cmd.Parameters.Add("@Detection", OleDbType.Integer).Value = CauDet;
			cmd.Parameters.Add("@RPN", OleDbType.Integer).Value = RPN;
			cmd.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
			return cmd;
		}
		
		public OleDbCommand updateCauseDtls(string newCauDesc, string newPrevDesc, int newOcc, string newDetCtrl, int newDet,
			int newRPN, int CauseID, int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			// Integer ratings are concatenated, and the three text fields are parameters in the
			// order CauseDescription, PrevControl, DetControl. The Add calls below follow that
			// same positional order.
			OleDbCommand cmd = new OleDbCommand("UPDATE tblFailureModeCause SET CauseDescription = @CauseDescription, PrevControl = @PrevControl" + 
				", Occurance = " + newOcc + ", DetControl = @DetControl, Detection = " + newDet + ", RPN = " + newRPN + 
				" WHERE CauseID = " + CauseID + " AND FailureModeID = " + FMID, con);
			cmd.Parameters.Add("@CauseDescription", OleDbType.VarChar).Value = newCauDesc ?? string.Empty;
			cmd.Parameters.Add("@PrevControl", OleDbType.VarChar).Value = newPrevDesc ?? string.Empty;
			cmd.Parameters.Add("@DetControl", OleDbType.VarChar).Value = newDetCtrl ?? string.Empty;
			return cmd;
		}

		/// <summary>
		/// This statement removes only the cause row; it does not touch tblCauseAction rows that
		/// carry the same CauseID.
		/// </summary>
		public OleDbCommand deleteCause(int CauseID, int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblFailureModeCause WHERE CauseID = " + CauseID + " AND FailureModeID = " + FMID, con);
			return cmd;
		}

		/// <summary>
		/// Returns the largest CauseID under the failure mode. The insertNewCause command has to be
		/// executed before this call if the new row is to be counted.
		/// </summary>
		public int readNewCauseID(int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT MAX(CauseID) AS CurrCauseID FROM tblFailureModeCause WHERE FailureModeID = " + FMID, con);
			int currentCauseID = Convert.ToInt32(cmd.ExecuteScalar());
			return currentCauseID;
		}

		/// <summary>
		/// Builds the insert for one action with fourteen values. ResponsiblePerson is an integer,
		/// while TargetDate and ActionDate are stored as text.
		/// </summary>
		public OleDbCommand insertNewAction(int CauseID, int FmeaID, int FMID, string RecActDesc, int RespPer, string TargetDt, string ActTaken, string ActionDt, int Seve, int Occ, int Det, int RPN, int Status, int DispOrd)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			// The fourteen Add calls below must stay in this column order, because OleDb matches
			// them by position.
			OleDbCommand cmd = new OleDbCommand("INSERT INTO tblCauseAction(CauseID, FmeaID, FailureModeID, ReccActionDescription, ResponsiblePerson, TargetDate, ActionTaken, ActionDate, Severity, Occurance, Detection, RPN, CompletionStatus, DisplayOrder) VALUES(@CauseID, @FmeaID, @FailureModeID, @ReccActionDescription, @ResponsiblePerson, @TargetDate, @ActionTaken, @ActionDate, @Severity, @Occurance, @Detection, @RPN, @CompletionStatus, @DisplayOrder)", con);
			cmd.Parameters.Add("@CauseID", OleDbType.Integer).Value = CauseID;
			cmd.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
			cmd.Parameters.Add("@FailureModeID", OleDbType.Integer).Value = FMID;
			cmd.Parameters.Add("@ReccActionDescription", OleDbType.VarChar).Value = RecActDesc;
			cmd.Parameters.Add("@ResponsiblePerson", OleDbType.Integer).Value = RespPer;
			cmd.Parameters.Add("@TargetDate", OleDbType.VarChar).Value = TargetDt;
			cmd.Parameters.Add("@ActionTaken", OleDbType.VarChar).Value = ActTaken;
			cmd.Parameters.Add("@ActionDate", OleDbType.VarChar).Value = ActionDt;
			cmd.Parameters.Add("@Severity", OleDbType.Integer).Value = Seve;
			cmd.Parameters.Add("@Occurance", OleDbType.Integer).Value = Occ;
			cmd.Parameters.Add("@Detection", OleDbType.Integer).Value = Det;
			cmd.Parameters.Add("@RPN", OleDbType.Integer).Value = RPN;
			cmd.Parameters.Add("@CompletionStatus", OleDbType.Integer).Value = Status;
			cmd.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
			return cmd;
		}

		/// <summary>
		/// The update matches on ActionID, CauseID, FmeaID and FailureModeID together, so any
		/// mismatched id leaves no row updated. Numeric fields are concatenated.
		/// </summary>
		public OleDbCommand updateActionDtls(string newRecActDesc, int newRespPer, string newTargetDt, string newActTaken,
			string newActionDt, int newSeve, int newOcc, int newDet, int newRPN, int newStatus,
			int ActionID, int CauseID, int FmeaID, int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("UPDATE tblCauseAction SET ReccActionDescription = @ReccActionDescription, ResponsiblePerson = " + newRespPer + 
				", TargetDate = @TargetDate, ActionTaken = @ActionTaken, ActionDate = @ActionDate, Severity = " + newSeve + 
				", Occurance = " + newOcc + ", Detection = " + newDet + ", RPN = " + newRPN + ", CompletionStatus = " + newStatus +
				" WHERE ActionID = " + ActionID + " AND CauseID = " + CauseID + " AND FmeaID = " + FmeaID + " AND FailureModeID = " + FMID, con);
			// The four text parameters are added in the order they appear in the SET clause:
			// ReccActionDescription, TargetDate, ActionTaken, ActionDate.
			cmd.Parameters.Add("@ReccActionDescription", OleDbType.VarChar).Value = newRecActDesc ?? string.Empty;
			cmd.Parameters.Add("@TargetDate", OleDbType.VarChar).Value = newTargetDt ?? string.Empty;
			cmd.Parameters.Add("@ActionTaken", OleDbType.VarChar).Value = newActTaken ?? string.Empty;
			cmd.Parameters.Add("@ActionDate", OleDbType.VarChar).Value = newActionDt ?? string.Empty;
			return cmd;
		}

		/// <summary>
		/// This and the next two methods each change one column of an action and match on ActionID
		/// alone.
		/// </summary>
		public OleDbCommand updateActionDate(string actiondate, int actionid)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("UPDATE tblCauseAction SET ActionDate = @ActionDate WHERE ActionID = " + actionid, con);
			cmd.Parameters.Add("@ActionDate", OleDbType.VarChar).Value = actiondate ?? string.Empty;
			return cmd;
		}

		public OleDbCommand updateCompletionstatus(int completionstatus, int actionid)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("UPDATE tblCauseAction SET CompletionStatus = " + completionstatus + " WHERE ActionID = " + actionid, con);
			return cmd;
		}

		public OleDbCommand updateTargetDate(string targetdate, int actionid)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("UPDATE tblCauseAction SET TargetDate = @TargetDate WHERE ActionID = " + actionid, con);
			cmd.Parameters.Add("@TargetDate", OleDbType.VarChar).Value = targetdate ?? string.Empty;
			return cmd;
		}

		/// <summary>
		/// FmeaID is not part of the condition; ActionID, CauseID and FailureModeID must all match.
		/// </summary>
		public OleDbCommand deleteAction(int ActionID, int CauseID, int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblCauseAction WHERE ActionID = " + ActionID + " AND CauseID = " + CauseID + " AND FailureModeID = " + FMID, con);
			return cmd;
		}

		/// <summary>
		/// Returns an adapter whose SELECT has not run yet; it runs when the caller calls Fill.
		/// Because the connection is already open, Fill leaves it open afterwards. The adapter is
		/// also kept in the dareadDtls field.
		/// </summary>
		public OleDbDataAdapter readUserDtls()
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT FirstName, LastName, DisplayName FROM tblUserMaster", con);
			dareadDtls = new OleDbDataAdapter(cmd);
			return dareadDtls;
		}

		/// <summary>
		/// Runs the same user query as readUserDtls, but returns a live reader.
		/// </summary>
		public OleDbDataReader readUserDtlsDR()
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT FirstName, LastName, DisplayName FROM tblUserMaster", con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}
		
		/// <summary>
		/// LIKE takes searchstr exactly as given, so any wildcards must already be in it. Without
		/// them, the condition matches only exactly equal display names.
		/// </summary>
		public OleDbDataAdapter searchCoreTeam(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT FirstName, LastName, DisplayName FROM tblUserMaster WHERE DisplayName LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			dareadDtls = new OleDbDataAdapter(cmd);
			return dareadDtls;
		}
		
		/// <summary>
		/// Runs the same search as searchCoreTeam but executes it immediately and returns a reader.
		/// </summary>
		public OleDbDataReader searchCoreTeamDR(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT FirstName, LastName, DisplayName FROM tblUserMaster WHERE DisplayName LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}
		
		/// <summary>
		/// Joins users to core-team rows by UserID. Only users who have a team row for this FmeaID
		/// appear, one row per membership, with that row's Role.
		/// </summary>
		public OleDbDataReader readCoreTeam(int FmeaID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT tblFMEACoreTeam.UserID, tblFMEACoreTeam.Role, FirstName, LastName, DisplayName FROM tblUserMaster, tblFMEACoreTeam WHERE tblUserMaster.UserID = tblFMEACoreTeam.UserID AND FmeaID = " + FmeaID, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}
		
		/// <summary>
		/// If no user has the name, ExecuteScalar returns null and Convert.ToInt32 turns it into 0.
		/// If several users share a name, the UserID of the first returned row is used.
		/// </summary>
		public int readUserID(string DispName)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT UserID FROM tblUserMaster WHERE DisplayName = @DisplayName", con);
			cmd.Parameters.Add("@DisplayName", OleDbType.VarChar).Value = DispName ?? string.Empty;
			int UserID = Convert.ToInt32(cmd.ExecuteScalar());
			return UserID;
		}
		
		/// <summary>
		/// Convert.ToString turns a missing row (null) or a database null into an empty string, so
		/// an unknown UserID yields "".
		/// </summary>
		public string readDisplayName(int UserID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DisplayName FROM tblUserMaster WHERE UserID = " + UserID, con);
			string DisplayName = Convert.ToString(cmd.ExecuteScalar());
			return DisplayName;
		}

		/// <summary>
		/// Removes every core-team row of the FmeaID in a single statement.
		/// </summary>
		public OleDbCommand deleteCoreTeam(int FmeaID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("DELETE * FROM tblFMEACoreTeam WHERE FmeaID = " + FmeaID, con);
			return cmd;
		}

		/// <summary>
		/// Adds one membership row; a null Role is passed through unchanged.
		/// </summary>
		public OleDbCommand insertCoreTeam(int FmeaID, int UserID, string Role)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("INSERT INTO tblFMEACoreTeam(FmeaID, UserID, Role) VALUES(@FmeaID, @UserID, @Role)", con);
			cmd.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;	
			cmd.Parameters.Add("@UserID", OleDbType.Integer).Value = UserID;
			cmd.Parameters.Add("@Role", OleDbType.VarChar).Value = Role;
			return cmd;
		}
		
		/// <summary>
		/// Limits the LIKE search to effects of one failure mode. The pattern, like all searches
		/// here, is used exactly as supplied.
		/// </summary>
		public OleDbDataReader searchEffect(int FMID, string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeEffect WHERE FailureModeID = " + FMID + " AND EffectDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// The same search as searchEffect, applied to cause descriptions of one failure mode.
		/// </summary>
		public OleDbDataReader searchCause(int FMID, string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeCause WHERE FailureModeID = " + FMID + " AND CauseDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// DISTINCT on an id and description pair removes only rows where both are identical, so
		/// equal descriptions under different ItemIDs still appear separately.
		/// </summary>
		public OleDbDataReader advSearchForItem(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT ItemID, ItemDescription FROM tblFMEAItemMaster WHERE ItemDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		public OleDbDataReader advSearchForFunc(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT FunctionID, FunctionDescription FROM tblItemFunctionMaster WHERE FunctionDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		public OleDbDataReader advSearchForReq(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT ReqID, ReqDescription FROM tblFunctionReqMaster WHERE ReqDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		public OleDbDataReader advSearchForFM(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT FailureModeID, FailureModeDescription FROM tblReqFailureModeMaster WHERE FailureModeDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		public OleDbDataReader advSearchForEff(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT EffectID, EffectDescription FROM tblFailureModeEffect WHERE EffectDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		public OleDbDataReader advSearchForCau(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT CauseID, CauseDescription FROM tblFailureModeCause WHERE CauseDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Only the text is selected, so identical cause descriptions under different CauseIDs
		/// collapse into one row. For example, three causes named "wear" give a single "wear" row.
		/// </summary>
		public OleDbDataReader advSearchForCauDesc(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT CauseDescription FROM tblFailureModeCause WHERE CauseDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Keeps CauseID in the DISTINCT, so the same control text used by two causes comes back
		/// twice, once per CauseID.
		/// </summary>
		public OleDbDataReader advSearchForPrevCtrl(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT CauseID, PrevControl FROM tblFailureModeCause WHERE PrevControl LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}
		
		public OleDbDataReader advSearchForDetCtrl(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT CauseID, DetControl FROM tblFailureModeCause WHERE DetControl LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		public OleDbDataReader advSearchForAct(string searchstr)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT ActionID, ReccActionDescription FROM tblCauseAction WHERE ReccActionDescription LIKE @searchstr", con);
			cmd.Parameters.Add("@searchstr", OleDbType.VarChar).Value = searchstr ?? string.Empty;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}
		
		/// <summary>
		/// Walks from a function to its item through the ItemID link and returns the item
		/// description.
		/// </summary>
		public OleDbDataReader advSearchItemForFunc(int FuncID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT ItemDescription FROM tblFMEAItemMaster, tblItemFunctionMaster WHERE tblFMEAItemMaster.ItemID = tblItemFunctionMaster.ItemID AND FunctionID = " + FuncID, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Walks from a requirement to its function through the FunctionID link.
		/// </summary>
		public OleDbDataReader advSearchFuncForReq(int ReqID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT FunctionDescription FROM tblItemFunctionMaster, tblFunctionReqMaster WHERE tblItemFunctionMaster.FunctionID = tblFunctionReqMaster.FunctionID AND ReqID = " + ReqID, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Chains requirement to function to item through the two link columns to reach the item
		/// description of a requirement.
		/// </summary>
		public OleDbDataReader advSearchItemForReq(int ReqID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT ItemDescription FROM tblFMEAItemMaster, tblItemFunctionMaster, tblFunctionReqMaster WHERE tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND ReqID = " + ReqID, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Walks from a failure mode to its requirement through the ReqID link.
		/// </summary>
		public OleDbDataReader advSearchReqForFM(int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT ReqDescription FROM tblFunctionReqMaster, tblReqFailureModeMaster WHERE tblFunctionReqMaster.ReqID = tblReqFailureModeMaster.ReqID AND FailureModeID = " + FMID, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Joins requirement, failure mode and function tables to reach the function description of
		/// a failure mode. Without DISTINCT, each matching link row yields its own result row.
		/// </summary>
		public OleDbDataReader advSearchFuncForFM(int FMID)
		{
			if(this.con.State == ConnectionState.Closed) con.Open();
			OleDbCommand cmd = new OleDbCommand("SELECT FunctionDescription FROM tblFunctionReqMaster, tblReqFailureModeMaster, tblItemFunctionMaster WHERE tblFunctionReqMaster.ReqID = tblReqFailureModeMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND FailureModeID = " + FMID, con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}
	}
}

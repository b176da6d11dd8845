/*
 * Runs lookups and builds write commands against linked tables for items, functions, requirements,
 * failure modes, effects, causes (with their prevention and detection controls) and recommended
 * actions, plus user, part and guideline-document tables. Every method first opens the shared
 * connection con if it is closed. It then either executes a reader and returns it, or returns an
 * unexecuted SqlCommand for the caller to run. Readers are also stored in the shared field
 * readDtls. The advSearchFor* text searches return ids and descriptions, and the advSearch*For*
 * lookups take such an id or description and follow the chain from action or cause through failure
 * mode, requirement and function up to item.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SqlModule
{
	public partial class SqlDBModule
	{
		/// <summary>
		/// Text search on failure-mode descriptions. searchstr is used as the LIKE pattern exactly
		/// as given, so the caller supplies any wildcards: "%seal%" matches descriptions containing
		/// "seal", while "seal" alone matches only a description equal to it. DISTINCT collapses
		/// repeated id/description pairs.
		/// </summary>
		public SqlDataReader advSearchForFM(string searchstr)
		{
			// Only the Closed state triggers Open, and an already-open connection is reused as is.
			// Every method below starts with this same check, and the returned reader or command
			// depends on con staying open until the caller has used it.
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT DISTINCT FailureModeID, FailureModeDescription FROM tblReqFailureModeMaster WHERE FailureModeDescription LIKE @FailureModeDescription", con);
			// Null is turned into an empty pattern here, so the parameter always carries a string.
			// The other text searches pass their argument through unchanged.
			cmd.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = searchstr ?? "";
			// The reader is kept in the shared field as well as returned, so it replaces whatever
			// reader an earlier call left there.
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Same LIKE rules as advSearchForFM, applied to effect descriptions. It returns EffectID
		/// and EffectDescription pairs, and those ids feed the advSearch*ForEff lookups.
		/// </summary>
		public SqlDataReader advSearchForEff(string searchstr)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT DISTINCT EffectID, EffectDescription FROM tblFailureModeEffect WHERE EffectDescription LIKE @EffectDescription", con);
			cmd.Parameters.Add("@EffectDescription", SqlDbType.NVarChar).Value = searchstr;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Cause search returning CauseID with its description. Two causes with the same text
		/// appear as two rows because their ids differ.
		/// </summary>
		public SqlDataReader advSearchForCau(string searchstr)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT DISTINCT CauseID, CauseDescription FROM tblFailureModeCause WHERE CauseDescription LIKE @CauseDescription", con);
			cmd.Parameters.Add("@CauseDescription", SqlDbType.NVarChar).Value = searchstr;
			readDtls =   cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns only the description text, so causes that share a description collapse into one
		/// row. This is the form that advSearchPrevCtrlForCau and advSearchDetCtrlForCau match on.
		/// </summary>
		public SqlDataReader advSearchForCauDesc(string searchstr)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT DISTINCT CauseDescription FROM tblFailureModeCause WHERE CauseDescription LIKE @CauseDescription", con);
			cmd.Parameters.Add("@CauseDescription", SqlDbType.NVarChar).Value = searchstr;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Prevention controls are a column of the cause table rather than rows of their own, so
		/// each match comes back paired with the CauseID that owns it.
		/// </summary>
		public SqlDataReader advSearchForPrevCtrl(string searchstr)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT DISTINCT CauseID, PrevControl FROM tblFailureModeCause WHERE PrevControl LIKE @PrevControl", con);
			cmd.Parameters.Add("@PrevControl", SqlDbType.NVarChar).Value = searchstr;
			readDtls= cmd.ExecuteReader();

			return readDtls;
		}

		/// <summary>
		/// Mirrors advSearchForPrevCtrl for the DetControl column, again keyed by CauseID.
		/// </summary>
		public SqlDataReader advSearchForDetCtrl(string searchstr)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT DISTINCT CauseID, DetControl FROM tblFailureModeCause WHERE DetControl LIKE @DetControl", con);
			cmd.Parameters.Add("@DetControl", SqlDbType.NVarChar).Value = searchstr;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Searches recommended-action text in tblCauseAction and returns ActionID pairs that feed
		/// the advSearch*ForAct lookups.
		/// </summary>
		public SqlDataReader advSearchForAct(string searchstr)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT DISTINCT ActionID, ReccActionDescription FROM tblCauseAction WHERE ReccActionDescription LIKE @ReccActionDescription", con);
			cmd.Parameters.Add("@ReccActionDescription", SqlDbType.NVarChar).Value = searchstr;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// The integer is appended as its decimal text, so FuncID 12 yields "FunctionID = 12".
		/// Listing two tables with an equality in WHERE acts as an inner join on ItemID. There is
		/// no DISTINCT, so each matching link row gives one ItemDescription row.
		/// </summary>
		public SqlDataReader advSearchItemForFunc(int FuncID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT ItemDescription FROM tblFMEAItemMaster, tblItemFunctionMaster WHERE tblFMEAItemMaster.ItemID = tblItemFunctionMaster.ItemID AND FunctionID = " + FuncID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Joins function to requirement on FunctionID and returns the description of the function
		/// that owns requirement ReqID.
		/// </summary>
		public SqlDataReader advSearchFuncForReq(int ReqID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT FunctionDescription FROM tblItemFunctionMaster, tblFunctionReqMaster WHERE tblItemFunctionMaster.FunctionID = tblFunctionReqMaster.FunctionID AND ReqID = " + ReqID, con);

			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Walks requirement to function to item. Because every link is an inner equality, a
		/// requirement whose function has no item row returns no rows at all.
		/// </summary>
		public SqlDataReader advSearchItemForReq(int ReqID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT ItemDescription FROM tblFMEAItemMaster, tblItemFunctionMaster, tblFunctionReqMaster WHERE tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND ReqID = " + ReqID, con);

			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		
		/// <summary>
		/// One ReqDescription row is returned for each tblReqFailureModeMaster row carrying this
		/// FailureModeID.
		/// </summary>
		public SqlDataReader advSearchReqForFM(int FMID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT ReqDescription FROM tblFunctionReqMaster, tblReqFailureModeMaster WHERE tblFunctionReqMaster.ReqID = tblReqFailureModeMaster.ReqID AND FailureModeID = " + FMID, con);

			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Extends the failure-mode chain one step to the function. For example, if FMID 5 is
		/// linked to two requirements of the same function, that FunctionDescription is returned
		/// twice.
		/// </summary>
		public SqlDataReader advSearchFuncForFM(int FMID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT FunctionDescription FROM tblFunctionReqMaster, tblReqFailureModeMaster, tblItemFunctionMaster WHERE tblFunctionReqMaster.ReqID = tblReqFailureModeMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND FailureModeID = " + FMID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Follows failure mode to requirement to function to item. Duplicates multiply along the
		/// chain, so one item reached through three requirement rows appears three times.
		/// </summary>
		public SqlDataReader advSearchItemForFM(int FMID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT ItemDescription FROM tblFunctionReqMaster, tblReqFailureModeMaster, tblItemFunctionMaster, tblFMEAItemMaster WHERE tblFunctionReqMaster.ReqID = tblReqFailureModeMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND FailureModeID = " + FMID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		

		/// <summary>
		/// Resolves an effect to its failure mode through the FailureModeID column stored on the
		/// effect row.
		/// </summary>
		public SqlDataReader advSearchFMForEff(int EffID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT FailureModeDescription FROM tblReqFailureModeMaster, tblFailureModeEffect WHERE tblFailureModeEffect.FailureModeID = tblReqFailureModeMaster.FailureModeID AND EffectID = " + EffID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		

		/// <summary>
		/// Effect to failure mode to requirement. An effect whose failure mode has no requirement
		/// row produces nothing.
		/// </summary>
		public SqlDataReader advSearchReqForEff(int EffID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			 SqlCommand cmd = new SqlCommand("SELECT ReqDescription FROM tblFailureModeEffect, tblReqFailureModeMaster, tblFunctionReqMaster WHERE tblFailureModeEffect.FailureModeID = tblReqFailureModeMaster.FailureModeID AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND EffectID = " + EffID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Adds the function step to the effect chain, keeping the same inner-join and duplicate
		/// behaviour.
		/// </summary>
		public SqlDataReader advSearchFunForEff(int EffID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT FunctionDescription FROM tblFailureModeEffect, tblReqFailureModeMaster, tblFunctionReqMaster, tblItemFunctionMaster WHERE tblFailureModeEffect.FailureModeID = tblReqFailureModeMaster.FailureModeID AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND EffectID = " + EffID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Full effect chain up to the item. All four equalities must hold for a row to appear.
		/// </summary>
		public SqlDataReader advSearchItemForEff(int EffID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT ItemDescription FROM tblFailureModeEffect, tblReqFailureModeMaster, tblFunctionReqMaster, tblItemFunctionMaster, tblFMEAItemMaster WHERE tblFailureModeEffect.FailureModeID = tblReqFailureModeMaster.FailureModeID AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND EffectID = " + EffID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Uses exact equality, not LIKE, so the description must match stored text exactly. Every
		/// cause row with that description contributes its PrevControl, so repeated controls can
		/// appear.
		/// </summary>
		public SqlDataReader advSearchPrevCtrlForCau(string CauDesc)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT PrevControl FROM tblFailureModeCause WHERE CauseDescription = @CauseDescription", con);
			cmd.Parameters.Add("@CauseDescription", SqlDbType.NVarChar).Value = CauDesc;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Same exact-description match as advSearchPrevCtrlForCau, returning detection controls
		/// instead.
		/// </summary>
		public SqlDataReader advSearchDetCtrlForCau(string CauDesc)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT DetControl FROM tblFailureModeCause WHERE CauseDescription = @CauseDescription", con);
			cmd.Parameters.Add("@CauseDescription", SqlDbType.NVarChar).Value = CauDesc;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Resolves a cause id to its failure mode through the FailureModeID stored on the cause
		/// row.
		/// </summary>
		public SqlDataReader advSearchFMForCau(int CauID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			 SqlCommand cmd = new SqlCommand("SELECT FailureModeDescription FROM tblReqFailureModeMaster, tblFailureModeCause WHERE tblFailureModeCause.FailureModeID = tblReqFailureModeMaster.FailureModeID AND CauseID = " + CauID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Cause to failure mode to requirement, with the cause id appended as text like the other
		/// id lookups.
		/// </summary>
		public SqlDataReader advSearchReqForCau(int CauID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT ReqDescription FROM tblFailureModeCause, tblReqFailureModeMaster, tblFunctionReqMaster WHERE tblFailureModeCause.FailureModeID = tblReqFailureModeMaster.FailureModeID AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND CauseID = " + CauID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Adds the function step to the cause chain.
		/// </summary>
		public SqlDataReader advSearchFunForCau(int CauID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT FunctionDescription FROM tblFailureModeCause, tblReqFailureModeMaster, tblFunctionReqMaster, tblItemFunctionMaster WHERE tblFailureModeCause.FailureModeID = tblReqFailureModeMaster.FailureModeID AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND CauseID = " + CauID, con);
			readDtls=  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Full cause chain up to the item, one row per surviving join path.
		/// </summary>
		public SqlDataReader advSearchItemForCau(int CauID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT ItemDescription FROM tblFailureModeCause, tblReqFailureModeMaster, tblFunctionReqMaster, tblItemFunctionMaster, tblFMEAItemMaster WHERE tblFailureModeCause.FailureModeID = tblReqFailureModeMaster.FailureModeID AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND CauseID = " + CauID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		

		/// <summary>
		/// Reverse lookup from a prevention control's exact text to the causes that carry it.
		/// Several causes can share one control.
		/// </summary>
		public SqlDataReader advSearchCauForPrevCtrl(string PrevCtrl)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT CauseDescription FROM tblFailureModeCause WHERE PrevControl = @PrevControl", con);
			cmd.Parameters.Add("@PrevControl", SqlDbType.NVarChar).Value = PrevCtrl;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns the detection controls of every cause whose prevention control equals PrevCtrl
		/// exactly, all within the same table.
		/// </summary>
		public SqlDataReader advSearchDetCtrlForPrevCtrl(string PrevCtrl)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			 SqlCommand cmd = new SqlCommand("SELECT DetControl FROM tblFailureModeCause WHERE PrevControl = @PrevControl", con);
			cmd.Parameters.Add("@PrevControl", SqlDbType.NVarChar).Value = PrevCtrl;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Exact-match counterpart of advSearchCauForPrevCtrl, keyed on the detection control.
		/// </summary>
		public SqlDataReader advSearchCauForDetCtrl(string DetCtrl)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT CauseDescription FROM tblFailureModeCause WHERE DetControl = @DetControl", con);
			cmd.Parameters.Add("@DetControl", SqlDbType.NVarChar).Value = DetCtrl;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns the prevention controls paired on the same cause rows as DetCtrl.
		/// </summary>
		public SqlDataReader advSearchPrevCtrlForDetCtrl(string DetCtrl)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			 SqlCommand cmd = new SqlCommand("SELECT PrevControl FROM tblFailureModeCause WHERE DetControl = @DetControl", con);
			cmd.Parameters.Add("@DetControl", SqlDbType.NVarChar).Value = DetCtrl;
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Joins the action row to its cause through CauseID.
		/// </summary>
		public SqlDataReader advSearchCauForAct(int ActID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT CauseDescription FROM tblFailureModeCause, tblCauseAction WHERE tblFailureModeCause.CauseID = tblCauseAction.CauseID AND ActionID = " + ActID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns the prevention control of the cause the action is attached to.
		/// </summary>
		public SqlDataReader advSearchPrevCtrlForAct(int ActID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			 SqlCommand cmd = new SqlCommand("SELECT PrevControl FROM tblFailureModeCause, tblCauseAction WHERE tblFailureModeCause.CauseID = tblCauseAction.CauseID AND ActionID = " + ActID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns the detection control of the cause the action is attached to.
		/// </summary>
		public SqlDataReader advSearchDetCtrlForAct(int ActID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT DetControl FROM tblFailureModeCause, tblCauseAction WHERE tblFailureModeCause.CauseID = tblCauseAction.CauseID AND ActionID = " + ActID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Goes from the action straight to the failure mode through tblCauseAction.FailureModeID,
		/// without passing through the cause row.
		/// </summary>
		public SqlDataReader advSearchFMForAct(int ActID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT FailureModeDescription FROM tblReqFailureModeMaster, tblCauseAction WHERE tblReqFailureModeMaster.FailureModeID = tblCauseAction.FailureModeID AND ActionID = " + ActID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Action to failure mode to requirement, using the action's own FailureModeID link.
		/// </summary>
		public SqlDataReader advSearchReqForAct(int ActID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT ReqDescription FROM tblReqFailureModeMaster, tblCauseAction, tblFunctionReqMaster WHERE tblReqFailureModeMaster.FailureModeID = tblCauseAction.FailureModeID AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND ActionID = " + ActID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Adds the function step to the action chain.
		/// </summary>
		public SqlDataReader advSearchFuncForAct(int ActID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT FunctionDescription FROM tblReqFailureModeMaster, tblCauseAction, tblFunctionReqMaster, tblItemFunctionMaster WHERE tblReqFailureModeMaster.FailureModeID = tblCauseAction.FailureModeID AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND ActionID = " + ActID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Full action chain to item. A break at any link yields an empty reader.
		/// </summary>
		public SqlDataReader advSearchItemForAct(int ActID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();
			SqlCommand cmd = new SqlCommand("SELECT ItemDescription FROM tblReqFailureModeMaster, tblCauseAction, tblFunctionReqMaster, tblItemFunctionMaster, tblFMEAItemMaster WHERE tblReqFailureModeMaster.FailureModeID = tblCauseAction.FailureModeID AND tblReqFailureModeMaster.ReqID = tblFunctionReqMaster.ReqID AND tblFunctionReqMaster.FunctionID = tblItemFunctionMaster.FunctionID AND tblItemFunctionMaster.ItemID = tblFMEAItemMaster.ItemID AND ActionID = " + ActID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns all users with columns in the fixed order UserID, FirstName, LastName, Login,
		/// DisplayName, so ordinal reads rely on that order.
		/// </summary>
		public SqlDataReader readAdminUserDtls()
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("SELECT UserID, FirstName, LastName, Login, DisplayName FROM tblUserMaster", con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns every user except the given id, with a different column order: Login, Password1,
		/// DisplayName, UserID, Priviledge. Callers reading by ordinal must follow this order, not
		/// the one in readAdminUserDtls.
		/// </summary>
		public SqlDataReader readUserExceptSelected(int UserID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("SELECT Login, Password1, DisplayName, UserID, Priviledge FROM tblUserMaster WHERE UserID <> " + UserID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// SELECT * yields columns in the table's defined order, so readers of this result depend
		/// on the schema.
		/// </summary>
		public SqlDataReader readSpecificAdminUserDtls(int UserID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("SELECT * FROM tblUserMaster WHERE UserID = " + UserID, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Builds the delete without running it. Nothing is removed until the caller executes the
		/// returned command.
		/// </summary>
		public SqlCommand deleteSpecificAdminUserDtls(int UserID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("DELETE FROM tblUserMaster WHERE UserID = " + UserID, con);
			return cmd;
		}

		/// <summary>
		/// Every listed column is overwritten, including Password1 and Priviledge, so a caller
		/// editing one field must pass the current values for all the others. Only the row matching
		/// userId is affected.
		/// </summary>
		public SqlCommand updateUserDtls(int userId, String fname, String mname, String lname, String email, String login, String pwd, String displayname, String priviledge)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("UPDATE tblUserMaster SET FirstName = @FirstName, MiddleName = @MiddleName, LastName = @LastName, Email = @Email, Login = @Login, Password1 = @Password1, DisplayName =  @DisplayName, Priviledge = @Priviledge WHERE UserID = " + userId, con);
			cmd.Parameters.Add("@FirstName", SqlDbType.NVarChar).Value = fname;
			cmd.Parameters.Add("@MiddleName", SqlDbType.NVarChar).Value = mname;
			cmd.Parameters.Add("@LastName", SqlDbType.NVarChar).Value = lname;
			cmd.Parameters.Add("@Email", SqlDbType.NVarChar).Value = email;
			cmd.Parameters.Add("@Login", SqlDbType.NVarChar).Value = login;
			cmd.Parameters.Add("@Password1", SqlDbType.NVarChar).Value = pwd;
			cmd.Parameters.Add("@DisplayName", SqlDbType.NVarChar).Value = displayname;
			cmd.Parameters.Add("@Priviledge", SqlDbType.NVarChar).Value = priviledge;
			return cmd;
		}

		/// <summary>
		/// UserID is not in the column list, so its value comes from the table definition. The
		/// returned command still has to be executed by the caller.
		/// </summary>
		public SqlCommand insertNewUser(String fname, String mname, String lname, String email, String login, String pwd, String displayname, String priviledge)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("INSERT INTO tblUserMaster(FirstName, MiddleName, LastName, Email, Login, Password1, DisplayName, Priviledge) VALUES(@FirstName, @MiddleName, @LastName, @Email, @Login, @Password1, @DisplayName, @Priviledge)", con);
			cmd.Parameters.Add("@FirstName", SqlDbType.NVarChar).Value = fname;
			cmd.Parameters.Add("@MiddleName", SqlDbType.NVarChar).Value = mname;
			cmd.Parameters.Add("@LastName", SqlDbType.NVarChar).Value = lname;
			cmd.Parameters.Add("@Email", SqlDbType.NVarChar).Value = email;
			cmd.Parameters.Add("@Login", SqlDbType.NVarChar).Value = login;
			cmd.Parameters.Add("@Password1", SqlDbType.NVarChar).Value = pwd;
			cmd.Parameters.Add("@DisplayName", SqlDbType.NVarChar).Value = displayname;
			cmd.Parameters.Add("@Priviledge", SqlDbType.NVarChar).Value = priviledge;
			return cmd;
		}

		/// <summary>
		/// searchIn names the column to filter and searchstr is the LIKE pattern. As with the other
		/// searches, wildcards come from the caller.
		/// </summary>
		public SqlDataReader searchUser(String searchIn, String searchstr)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			// Wrapping the name in brackets and doubling each ] keeps the whole string a single
			// quoted identifier: "Login" becomes [Login] and "a]b" becomes [a]]b]. The name must
			// still be an existing column of tblUserMaster for the query to run.
			SqlCommand cmd = new SqlCommand("SELECT * FROM tblUserMaster WHERE [" + (searchIn ?? "").Replace("]", "]]") + "] LIKE @searchstring", con);
			cmd.Parameters.Add("@searchstring", SqlDbType.NVarChar).Value = searchstr;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Builds a part insert with all three values as NVarChar parameters. PartID is not
		/// supplied here.
		/// </summary>
		public SqlCommand insertNewPartMaster(String pnumber, String pname, String pdesc)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("INSERT INTO tblPartMaster(PartNo, PartName, PartDescription) VALUES(@PartNo, @PartName, @PartDescription)", con);
			cmd.Parameters.Add("@PartNo", SqlDbType.NVarChar).Value = pnumber;
			cmd.Parameters.Add("@PartName", SqlDbType.NVarChar).Value = pname;
			cmd.Parameters.Add("@PartDescription", SqlDbType.NVarChar).Value = pdesc;
			return cmd;
		}

		/// <summary>
		/// Returns every part with SELECT *, so the column order follows the table definition.
		/// </summary>
		public SqlDataReader readAdminPartMasterDtls()
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("SELECT * FROM tblPartMaster", con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns the single part whose PartID equals the appended integer, or an empty reader if
		/// none matches.
		/// </summary>
		public SqlDataReader readSpecificAdminPartMasterDtls(int Partid)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("SELECT * FROM tblPartMaster WHERE PartID = " + Partid, con);
			readDtls =  cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Overwrites PartNo, PartName and PartDescription together, so unchanged fields must be
		/// passed back with their current values.
		/// </summary>
		public SqlCommand updatePartMasterDtls(int partId, String pno, String pname, String pdesc)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("UPDATE tblPartMaster SET PartNo = @PartNo, PartName = @PartName, PartDescription = @PartDescription WHERE PartID = " + partId, con);
			cmd.Parameters.Add("@PartNo", SqlDbType.NVarChar).Value = pno;
			cmd.Parameters.Add("@PartName", SqlDbType.NVarChar).Value = pname;
			cmd.Parameters.Add("@PartDescription", SqlDbType.NVarChar).Value = pdesc;
			return cmd;
		}

		/// <summary>
		/// Unexecuted delete for one PartID, which the caller runs when ready.
		/// </summary>
		public SqlCommand deleteSpecificAdminPartMasterDtls(int PartID)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("DELETE FROM tblPartMaster WHERE PartID = " + PartID, con);
			return cmd;
		}

		/// <summary>
		/// Same column-plus-pattern search as searchUser, applied to tblPartMaster.
		/// </summary>
		public SqlDataReader searchPartMaster(String searchIn, String searchstr)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			// The same bracket quoting with doubled ] as in searchUser keeps searchIn a single
			// identifier.
			SqlCommand cmd = new SqlCommand("SELECT * FROM tblPartMaster WHERE [" + (searchIn ?? "").Replace("]", "]]") + "] LIKE @searchstring", con);
			cmd.Parameters.Add("@searchstring", SqlDbType.NVarChar).Value = searchstr;
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// Returns all guideline-document rows. The query applies no ORDER BY, so it does not sort
		/// by DisplayOrder.
		/// </summary>
		public SqlDataReader readGuidelineDocsDtls()
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("SELECT * FROM tblGuidelineDocs", con);
			readDtls = cmd.ExecuteReader();
			return readDtls;
		}

		/// <summary>
		/// DispOrd is bound as SqlDbType.Int while the two text values are NVarChar. The insert
		/// takes effect only when the caller executes the returned command.
		/// </summary>
		public SqlCommand insertGuidelineDocs(String FileName, String Narration, int DispOrd)
		{
			if(con.State == ConnectionState.Closed)
				con.Open();

			SqlCommand cmd = new SqlCommand("INSERT INTO tblGuidelineDocs(FileName, Narration, DisplayOrder) VALUES(@FileName, @Narration, @DisplayOrder)" , con);
			cmd.Parameters.Add("@FileName", SqlDbType.NVarChar).Value = FileName;
			cmd.Parameters.Add("@Narration", SqlDbType.NVarChar).Value = Narration;
			cmd.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = DispOrd;
			return cmd;
		}


	}
}

/*
 * Builds the body rows of a tabular report by walking a tree read from one of two databases: each
 * item's functions, each function's requirements, each requirement's failure modes, and each
 * failure mode's effects and causes. Two method chains walk the same tree. The FindInner* chain
 * writes text into report cells through setdatacell, while the Find*Inner chain writes nothing and
 * only adds one to the shared Cntrow counter for every child after the first at each level. In the
 * writing chain the first child continues the row its parent started, and every later child
 * re-writes the ancestors' texts from shared fields (itemorprocessname, function, requirement,
 * PFM, PEF, MaxES, classification), so each level must store its text before descending. A level
 * with no children fills every slot from that level to the end of the row with empty text.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
#endregion

namespace FMEAWindows
{
	public partial class frmFMEATree : Form
	{
        #region FindInnerItem

        /// <summary>
        /// Writes the function level for one item. The first function's description goes into the
        /// (0.5, 0.8) slot of the current row, and each later function first re-writes
        /// itemorprocessname into the (0.8, 0) slot. FindInnerFunction then fills the rest of that
        /// function's branch. If the Database setting matches neither value, or the item has no
        /// functions, only the blank fill at the end runs.
        /// </summary>
        protected void FindInnerItem(int ItemID)
        {
            bool Flagcheck = false;
            bool FirstInnerData = false;
            // The comparison is exact and case-sensitive, so a setting of "sqldb" matches neither
            // branch: nothing is read, Flagcheck stays false and the row is blanked.
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                // On the Access path this reader is stepped through while the nested calls run
                // their own queries. It is closed only after the loop, when every deeper level for
                // every function has been written.
                OleDbDataReader funcDetailsdr = con.readFuncDetails(ItemID);

                while (funcDetailsdr.Read())
                {
                    Flagcheck = true;
                    int FunctionID = Convert.ToInt32(funcDetailsdr["FunctionID"]);

                    // FirstInnerData tells the first row of the result apart from later ones. Only
                    // later rows re-write the item name, because the first row continues the
                    // current row.
                    if (!FirstInnerData)
                    {
                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(funcDetailsdr["FunctionDescription"].ToString())), 0.5, 0.8,dataindex);
                        // The description is stored in the shared function field before
                        // descending. FindInnerFunction, FindInnerRequirment and
                        // FindInnerFailureMode re-write it into the (0.5, 0.8) slot whenever they
                        // start an extra row.
                        function = Convert.ToString(ReplaceUnderscore_SingleQuotes(funcDetailsdr["FunctionDescription"].ToString()));
                        FirstInnerData = true;
                    }
                    else
                    {
                        //add extra row to 1st and 2nd column

                        setdatacell(dataCell, Convert.ToString(itemorprocessname), 0.8, 0, dataindex);
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(funcDetailsdr["FunctionDescription"].ToString())), 0.5, 0.8,dataindex);
                        function = Convert.ToString(ReplaceUnderscore_SingleQuotes(funcDetailsdr["FunctionDescription"].ToString()));

                    }
                    // FindInnerFunction is called for every function, the first included, so each
                    // function's branch is written out to the end of the row before the next
                    // function is read.
                    FindInnerFunction(FunctionID);
                }
                funcDetailsdr.Close();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {

                SqlDataReader funcDetailsdr = sqlcon.readFuncDetails(ItemID);
                // The SQL rows are copied into a DataTable first, so the loop and the nested
                // queries it triggers run over in-memory rows rather than over a reader that is
                // still being stepped through.
                DataTable dt = new DataTable();
                dt.Load(funcDetailsdr);
                foreach (DataRow dr in dt.Rows)
                {
                    Flagcheck = true;
                    int FunctionID = Convert.ToInt32(dr["FunctionID"]);

                    if (!FirstInnerData)
                    {
          
                        
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["FunctionDescription"].ToString())), 0.5, 0.8,dataindex);
                        function = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["FunctionDescription"].ToString()));
                        FirstInnerData = true;
                    }
                    else
                    {
                        //add extra row to 1st and 2nd column

                       setdatacell(dataCell, Convert.ToString(itemorprocessname), 0.8, 0, dataindex);
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["FunctionDescription"].ToString())), 0.5, 0.8,dataindex);
                        function = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["FunctionDescription"].ToString()));

                    }
                    FindInnerFunction(FunctionID);
                }
                funcDetailsdr.Close();
            }
            // With no functions, 20 empty cells cover every slot from (0.5, 0.8) to (0.5, 9.9).
            // Each second number is the previous second number plus the previous first number: 0.8
            // + 0.5 = 1.3, then 1.3 + 0.7 = 2, and so on up to 9.5 + 0.4 = 9.9. The slots
            // therefore sit edge to edge, and the last one ends at 10.4.
            if (Flagcheck == false)
            {
                setdatacell(dataCell, "", 0.5, 0.8,dataindex);
                setdatacell(dataCell, "", 0.7, 1.3,dataindex);
                setdatacell(dataCell, "", 0.6, 2,dataindex);
                setdatacell(dataCell, "", 0.6, 2.6,dataindex);
                setdatacell(dataCell, "", 0.2, 3.2,dataindex);
                setdatacell(dataCell, "", 0.4, 3.4,dataindex);
                setdatacell(dataCell, "", 0.6, 3.8,dataindex);
                setdatacell(dataCell, "", 0.6, 4.4,dataindex);
                setdatacell(dataCell, "", 0.2, 5,dataindex);
                setdatacell(dataCell, "", 0.6, 5.2,dataindex);
                setdatacell(dataCell, "", 0.5, 5.8,dataindex);
                setdatacell(dataCell, "", 0.2, 6.3,dataindex);
                setdatacell(dataCell, "", 0.8, 6.5,dataindex);
                setdatacell(dataCell, "", 0.8, 7.3,dataindex);
                setdatacell(dataCell, "", 0.8, 8.1,dataindex);
                setdatacell(dataCell, "", 0.2, 8.9,dataindex);
                setdatacell(dataCell, "", 0.2, 9.1,dataindex);
                setdatacell(dataCell, "", 0.2, 9.3,dataindex);
                setdatacell(dataCell, "", 0.4, 9.5,dataindex);
                setdatacell(dataCell, "", 0.5, 9.9,dataindex);

            }
        }

        /// <summary>
        /// Counting counterpart of FindInnerItem. It visits the same functions but writes no cells:
        /// it adds one to Cntrow for every function after the first, then counts inside each
        /// function with FindFunctionInner. For example, an item with three functions adds 2 here,
        /// plus whatever the deeper levels add.
        /// </summary>
        protected void FindItemInner(int ItemID)
        {
            bool Flagcheck = false;
            bool FirstInnerData = false;

            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader funcDetailsdr = con.readFuncDetails(ItemID);

                while (funcDetailsdr.Read())
                {
                    Flagcheck = true;
                    int FunctionID = Convert.ToInt32(funcDetailsdr["FunctionID"]);

                    if (!FirstInnerData)
                    {
                        FirstInnerData = true;
                    }
                    else
                    {
                        // Only later siblings count, because the first child shares its parent's
                        // row. This is the same first-child rule the writing chain uses when it
                        // decides whether to re-write the ancestor slots.
                        Cntrow = Cntrow + 1;
                    }
                    // The method descends before moving to the next function, so Cntrow grows in
                    // the same depth-first order in which the writing chain emits rows.
                    FindFunctionInner(FunctionID);
                }
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader funcDetailsdr = sqlcon.readFuncDetails(ItemID);
                DataTable dt = new DataTable();
                dt.Load(funcDetailsdr);
                foreach (DataRow dr in dt.Rows)
                {
                    Flagcheck = true;
                    int FunctionID = Convert.ToInt32(dr["FunctionID"]);

                    if (!FirstInnerData)
                    {
                        FirstInnerData = true;
                    }
                    else
                    {
                        Cntrow = Cntrow + 1;
                    }
                    FindFunctionInner(FunctionID);
                }
                funcDetailsdr.Close();
            }
        }

        /// <summary>
        /// Writes the requirement level for one function into the (0.7, 1.3) slot. The first
        /// requirement continues the current row. Each later requirement first re-writes
        /// itemorprocessname and the stored function text into the two leading slots. The
        /// requirement text is kept in the requirement field before FindInnerRequirment descends,
        /// because the failure-mode and cause levels repeat it on their extra rows.
        /// </summary>
        protected void FindInnerFunction(int FunctionID)
        {
            bool Flagcheck = false;
            bool FirstInnerData = false;

            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader ReqDetailsdr = con.readReqDetails(FunctionID);

                while (ReqDetailsdr.Read())
                {
                    Flagcheck = true;
                    int ReqID = Convert.ToInt32(ReqDetailsdr["ReqID"]);

                    if (!FirstInnerData)
                    {
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(ReqDetailsdr["ReqDescription"].ToString())), 0.7, 1.3,dataindex);
                        requirement = Convert.ToString( ReplaceUnderscore_SingleQuotes(ReqDetailsdr["ReqDescription"].ToString()));
                        FirstInnerData = true;
                    }
                    else
                    {
                        //add extra row to 1st,2nd and 3rd column

						setdatacell(dataCell, Convert.ToString(itemorprocessname), 0.8, 0, dataindex);
                        // The ancestor texts here come from fields, not from this reader. They
                        // hold whatever the enclosing levels stored last, which is why
                        // FindInnerItem sets function before calling this method.
                        setdatacell(dataCell, Convert.ToString(function),0.5, 0.8,dataindex);
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(ReqDetailsdr["ReqDescription"].ToString())), 0.7, 1.3,dataindex);
                        requirement = Convert.ToString(ReplaceUnderscore_SingleQuotes(ReqDetailsdr["ReqDescription"].ToString()));

                    }
                    // FindInnerRequirment runs for every requirement, including the first, so each
                    // requirement's failure modes and causes are written before the next
                    // requirement row.
                    FindInnerRequirment(ReqID);
                }
                ReqDetailsdr.Close();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader ReqDetailsdr = sqlcon.readReqDetails(FunctionID);
                DataTable dt = new DataTable();
                dt.Load(ReqDetailsdr);
                foreach (DataRow dr in dt.Rows)
                {
                    Flagcheck = true;
                    int ReqID = Convert.ToInt32(dr["ReqID"]);

                    if (!FirstInnerData)
                    {
                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["ReqDescription"].ToString())), 0.7, 1.3,dataindex);
                        requirement = Convert.ToString( ReplaceUnderscore_SingleQuotes(dr["ReqDescription"].ToString()));

                        FirstInnerData = true;
                    }
                    else
                    {

                       setdatacell(dataCell, Convert.ToString(itemorprocessname), 0.8, 0, dataindex);
                        setdatacell(dataCell, Convert.ToString(function),0.5, 0.8,dataindex);
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["ReqDescription"].ToString())), 0.7, 1.3,dataindex);
                        requirement = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["ReqDescription"].ToString()));

                    }
                    FindInnerRequirment(ReqID);
                }
                ReqDetailsdr.Close();
            }

            // With no requirements, 19 empty cells start at the requirement slot (0.7, 1.3).
            // FindInnerItem has already written the function slot for this row before calling this
            // method.
            if (Flagcheck == false)
            {
                setdatacell(dataCell, "", 0.7, 1.3,dataindex);
                setdatacell(dataCell, "", 0.6, 2,dataindex);
                setdatacell(dataCell, "", 0.6, 2.6,dataindex);
                setdatacell(dataCell, "", 0.2, 3.2,dataindex);
                setdatacell(dataCell, "", 0.4, 3.4,dataindex);
                setdatacell(dataCell, "", 0.6, 3.8,dataindex);
                setdatacell(dataCell, "", 0.6, 4.4,dataindex);
                setdatacell(dataCell, "", 0.2, 5,dataindex);
                setdatacell(dataCell, "", 0.6, 5.2,dataindex);
                setdatacell(dataCell, "", 0.5, 5.8,dataindex);
                setdatacell(dataCell, "", 0.2, 6.3,dataindex);
                setdatacell(dataCell, "", 0.8, 6.5,dataindex);
                setdatacell(dataCell, "", 0.8, 7.3,dataindex);
                setdatacell(dataCell, "", 0.8, 8.1,dataindex);
                setdatacell(dataCell, "", 0.2, 8.9,dataindex);
                setdatacell(dataCell, "", 0.2, 9.1,dataindex);
                setdatacell(dataCell, "", 0.2, 9.3,dataindex);
                setdatacell(dataCell, "", 0.4, 9.5,dataindex);
                setdatacell(dataCell, "", 0.5, 9.9,dataindex);

            }

        }

        /// <summary>
        /// Counts the extra rows a function's requirements need. Each requirement after the first
        /// adds one to Cntrow, and FindRequirementInner then counts inside it. For example,
        /// requirements with 1, 2 and 1 failure modes add 2 here and 1 more at the failure-mode
        /// level, 3 in all before cause-level counting.
        /// </summary>
        protected void FindFunctionInner(int FunctionID)
        {
            bool Flagcheck = false;
            bool FirstInnerData = false;
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader ReqDetailsdr = con.readReqDetails(FunctionID);

                while (ReqDetailsdr.Read())
                {
                    Flagcheck = true;
                    int ReqID = Convert.ToInt32(ReqDetailsdr["ReqID"]);

                    if (!FirstInnerData)
                    {
                        FirstInnerData = true;
                    }
                    else
                    {
                        Cntrow = Cntrow + 1;
                    }
                    FindRequirementInner(ReqID);
                }
                ReqDetailsdr.Close();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader ReqDetailsdr = sqlcon.readReqDetails(FunctionID);
                DataTable dt = new DataTable();
                dt.Load(ReqDetailsdr);
                foreach (DataRow dr in dt.Rows)
                {
                    Flagcheck = true;
                    int ReqID = Convert.ToInt32(dr["ReqID"]);

                    if (!FirstInnerData)
                    {
                        FirstInnerData = true;
                    }
                    else
                    {
                        Cntrow = Cntrow + 1;
                    }
                    FindRequirementInner(ReqID);
                }
                ReqDetailsdr.Close();
            }
        }

        /// <summary>
        /// Writes the failure-mode slot (0.6, 2) for each failure mode of a requirement, and stores
        /// PFM and classification for later use. Each later failure mode first re-writes the item,
        /// function and requirement slots from their fields. FindInnerFailureMode then writes the
        /// effects, severity, classification and causes for that failure mode.
        /// </summary>
        protected void FindInnerRequirment(int ReqID)
        {
            bool FoundFlag = false;
            bool FirstInnerData = false;

            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader FMDetailsdr = con.readFMDetails(ReqID);

                while (FMDetailsdr.Read())
                {
                    FoundFlag = true;
                    int FMID = Convert.ToInt32(FMDetailsdr["FailureModeID"]);

                    if (!FirstInnerData)
                    {
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(FMDetailsdr["FailureModeDescription"].ToString())), 0.6, 2,dataindex);
                        PFM = Convert.ToString( ReplaceUnderscore_SingleQuotes(FMDetailsdr["FailureModeDescription"].ToString()));
                        // The placeholder text "- Select -" is stored as an empty classification;
                        // any other text, empty text included, is kept as it is. The value is only
                        // stored here; FindInnerFailureMode writes it into its cell.
                        if (FMDetailsdr["Classification"].ToString() == "- Select -") classification = "";
                        else classification = FMDetailsdr["Classification"].ToString();
                        FirstInnerData = true;
                    }
                    else
                    {
                        //add extra row to 1st,2nd and 3rd column

                        setdatacell(dataCell, Convert.ToString(itemorprocessname), 0.8, 0, dataindex);
                        // The requirement re-written here is the one FindInnerFunction stored just
                        // before calling this method, so extra failure-mode rows repeat the right
                        // parent.
                        setdatacell(dataCell, Convert.ToString(function), 0.5, 0.8,dataindex);
                        setdatacell(dataCell, Convert.ToString(requirement), 0.7, 1.3,dataindex);
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(FMDetailsdr["FailureModeDescription"].ToString())), 0.6, 2,dataindex);
                        PFM = Convert.ToString(ReplaceUnderscore_SingleQuotes(FMDetailsdr["FailureModeDescription"].ToString()));
                        if (FMDetailsdr["Classification"].ToString() == "- Select -") classification = "";
                        else classification = FMDetailsdr["Classification"].ToString();
                    }
                    // FindInnerFailureMode runs for every failure mode and relies on the
                    // classification just stored above, so the two assignments must stay before
                    // this call.
                    FindInnerFailureMode(FMID);
                }
                FMDetailsdr.Close();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                // Same failure-mode handling as the Access branch, over rows copied into a
                // DataTable before the loop.
                SqlDataReader FMDetailsdr = sqlcon.readFMDetails(ReqID);
                DataTable dt = new DataTable();
                dt.Load(FMDetailsdr);
                foreach (DataRow dr in dt.Rows)
                {
                    FoundFlag = true;
                    int FMID = Convert.ToInt32(dr["FailureModeID"]);

                    if (!FirstInnerData)
                    {
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["FailureModeDescription"].ToString())), 0.6, 2,dataindex);
                        PFM = Convert.ToString( ReplaceUnderscore_SingleQuotes(dr["FailureModeDescription"].ToString()));
                        if (dr["Classification"].ToString() == "- Select -") classification = "";
                        else classification = dr["Classification"].ToString();
                        FirstInnerData = true;
                    }
                    else
                    {

                        setdatacell(dataCell, Convert.ToString(itemorprocessname), 0.8, 0, dataindex);
                        setdatacell(dataCell, Convert.ToString(function), 0.5, 0.8,dataindex);
                        setdatacell(dataCell, Convert.ToString(requirement), 0.7, 1.3,dataindex);
						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["FailureModeDescription"].ToString())), 0.6, 2,dataindex);
                        PFM = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["FailureModeDescription"].ToString()));
                        if (dr["Classification"].ToString() == "- Select -") classification = "";
                        else classification = dr["Classification"].ToString();

                    }
                    FindInnerFailureMode(FMID);
                }
            }

            // With no failure modes, 18 empty cells start at the failure-mode slot (0.6, 2). The
            // requirement slot was already written by FindInnerFunction.
            if (FoundFlag == false)
            {
                setdatacell(dataCell, "", 0.6, 2,dataindex);
                setdatacell(dataCell, "", 0.6, 2.6,dataindex);
                setdatacell(dataCell, "", 0.2, 3.2,dataindex);
                setdatacell(dataCell, "", 0.4, 3.4,dataindex);
                setdatacell(dataCell, "", 0.6, 3.8,dataindex);
                setdatacell(dataCell, "", 0.6, 4.4,dataindex);
                setdatacell(dataCell, "", 0.2, 5,dataindex);
                setdatacell(dataCell, "", 0.6, 5.2,dataindex);
                setdatacell(dataCell, "", 0.5, 5.8,dataindex);
                setdatacell(dataCell, "", 0.2, 6.3,dataindex);
                setdatacell(dataCell, "", 0.8, 6.5,dataindex);
                setdatacell(dataCell, "", 0.8, 7.3,dataindex);
                setdatacell(dataCell, "", 0.8, 8.1,dataindex);
                setdatacell(dataCell, "", 0.2, 8.9,dataindex);
                setdatacell(dataCell, "", 0.2, 9.1,dataindex);
                setdatacell(dataCell, "", 0.2, 9.3,dataindex);
                setdatacell(dataCell, "", 0.4, 9.5,dataindex);
                setdatacell(dataCell, "", 0.5, 9.9,dataindex);

            }
        }

        /// <summary>
        /// Counting counterpart of FindInnerRequirment. Each failure mode after the first adds one
        /// to Cntrow, and FindFailureModeInner then counts the causes inside each failure mode.
        /// </summary>
        protected void FindRequirementInner(int ReqID)
        {
            bool Flagcheck = false;
            bool FirstInnerData = false;
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader FMDetailsdr = con.readFMDetails(ReqID);

                while (FMDetailsdr.Read())
                {
                    Flagcheck = true;
                    int FMID = Convert.ToInt32(FMDetailsdr["FailureModeID"]);
                    if (!FirstInnerData)
                    {
                        FirstInnerData = true;
                    }
                    else
                    {
                        Cntrow = Cntrow + 1;
                    }
                    FindFailureModeInner(FMID);
                }
                FMDetailsdr.Close();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader FMDetailsdr = sqlcon.readFMDetails(ReqID);
                DataTable dt = new DataTable();
                dt.Load(FMDetailsdr);
                foreach (DataRow dr in dt.Rows)
                {
                    Flagcheck = true;
                    int FMID = Convert.ToInt32(dr["FailureModeID"]);
                    if (!FirstInnerData)
                    {
                        FirstInnerData = true;
                    }
                    else
                    {
                        Cntrow = Cntrow + 1;
                    }
                    FindFailureModeInner(FMID);
                }
                FMDetailsdr.Close();
            }
        }

        /// <summary>
        /// Fills the rest of the row for one failure mode: effects and severity, then
        /// classification, then one set of cause slots per cause. The first cause continues the
        /// current row. Each later cause re-writes the seven leading slots from the stored fields
        /// before writing its own values. FindInnerCause is called after every cause.
        /// </summary>
        protected void FindInnerFailureMode(int FMID)
        {
            String effect="";
            bool Cfoundflag = false;
            
            // The maximum severity is fetched first and acts as a gate. Only a value above 0
            // causes the effects to be read at all; if neither setting value matches, it stays 0.
            int maxServerity = 0;
            if(FMEAWindows.Properties.Settings.Default.Database=="AccessDB")
                maxServerity = con.getMaxSeverity(FMID);
            else if(FMEAWindows.Properties.Settings.Default.Database=="SqlDB")
                maxServerity = sqlcon.getMaxSeverity(FMID);
			if (maxServerity > 0)
            {
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    ///add 5th column
                    OleDbDataReader effectdr = con.readEffect(FMID);
                    while (effectdr.Read())
                    {
                       // Each effect is trimmed at both ends, with TrimStart on the raw text and
                       // TrimEnd after ReplaceUnderscore_SingleQuotes, and is then followed by two
                       // newlines. Effects " Leak " and "Noise" therefore build
                       // "Leak\n\nNoise\n\n", with the separator also kept after the last effect.
                       String Repeatedeffect = Convert.ToString(ReplaceUnderscore_SingleQuotes(effectdr["EffectDescription"].ToString().TrimStart()));
                       Repeatedeffect = Repeatedeffect.TrimEnd();
                       effect = effect + Repeatedeffect + "\n\n";
                    }
                    effectdr.Close();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    ///add 5th column
                    SqlDataReader effectdr = sqlcon.readEffect(FMID);
                    DataTable dt = new DataTable();
                    dt.Load(effectdr);
                    foreach (DataRow dr in dt.Rows)
                    {
                       String Repeatedeffect = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["EffectDescription"].ToString().TrimStart()));
                       Repeatedeffect = Repeatedeffect.TrimEnd();
                       effect = effect + Repeatedeffect + "\n\n";
                    }
                    effectdr.Close();
                }
				// The joined effects and the severity number are written, then kept in PEF and
				// MaxES so later cause rows can repeat them. A severity of 7 shows as "7".
				setdatacell(dataCell, Convert.ToString(effect), 0.6, 2.6,dataindex);
				PEF = effect;
                setdatacell(dataCell, Convert.ToString(maxServerity.ToString()), 0.2, 3.2,dataindex);
                MaxES = maxServerity.ToString();
            }
            else
            {
				// With severity 0 or below, the effect and severity slots stay empty and PEF and
				// MaxES are cleared. This keeps extra cause rows for this failure mode from
				// showing values left over from an earlier failure mode.
				setdatacell(dataCell, "", 0.6, 2.6,dataindex);
                setdatacell(dataCell, "", 0.2, 3.2,dataindex);
                PEF = "";
                MaxES = "";
            }
            // Classification is written once per failure mode, whether or not it has causes. It
            // uses the field FindInnerRequirment stored for this failure mode.
            setdatacell(dataCell, Convert.ToString(classification),0.4, 3.4,dataindex);
            
            // FirstflagCause plays the same first-row role as FirstInnerData in the other methods,
            // but for causes.
            bool FirstflagCause = false;
            
			if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader causedr = con.readCause(FMID);

                while (causedr.Read())
                {
                    Cfoundflag = true;

                    int CauseID = Convert.ToInt32(causedr["CauseID"]);

                    // The first cause fills slots (0.6, 3.8) through (0.5, 6) on the current row:
                    // description, prevention control, occurrence, detection control, detection
                    // and RPN. Each value is also stored in a field (PCF, CPCP, Occ, CPCD, Det,
                    // RPN), the same way the earlier levels store theirs.
                    if (!FirstflagCause)
                    {


						setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["CauseDescription"].ToString())), 0.6, 3.8,dataindex);
                        PCF = Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["CauseDescription"].ToString()));

                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["PrevControl"].ToString())), 0.6, 4.4,dataindex);
                        CPCP = Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["PrevControl"].ToString()));
                        
                        // Occurrence, detection and RPN are read with int.Parse, and a value of 0
                        // is shown as an empty cell with its field set to empty. A database null
                        // turns into empty text, which int.Parse rejects with a FormatException,
                        // as it does any non-integer text.
                        if (int.Parse(causedr["Occurance"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5,dataindex);
                            Occ = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(causedr["Occurance"].ToString()), 0.2, 5,dataindex);
                            Occ = causedr["Occurance"].ToString();
                        }

                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["DetControl"].ToString())), 0.6, 5.2,dataindex);
                        CPCD = Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["DetControl"].ToString()));
                        
                        if (int.Parse(causedr["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.8,dataindex);
                            Det = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(causedr["Detection"].ToString()), 0.2, 5.8,dataindex);
                            Det = causedr["Detection"].ToString();
                        }

                        // RPN goes in slot (0.5, 6), directly after detection's (0.2, 5.8), since
                        // 5.8 + 0.2 = 6.
                        if (int.Parse(causedr["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.5,6,dataindex);

                            RPN = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(causedr["RPN"].ToString()), 0.5,6,dataindex);

                            RPN = causedr["RPN"].ToString();
                        }

                       
                        FirstflagCause = true;
                    }
                    else
                    {

                        // A later cause starts again from the leading slots. Item, function,
                        // requirement, failure mode, effects, severity and classification are all
                        // re-written from fields before the cause's own values.
                        setdatacell(dataCell, Convert.ToString(itemorprocessname), 0.8, 0, dataindex);
                        setdatacell(dataCell, Convert.ToString(function),0.5, 0.8,dataindex);
                        setdatacell(dataCell, Convert.ToString(requirement),0.7, 1.3,dataindex);
                        setdatacell(dataCell, Convert.ToString(PFM), 0.6, 2,dataindex);
                        setdatacell(dataCell, Convert.ToString(PEF), 0.6, 2.6,dataindex);
                        setdatacell(dataCell, Convert.ToString(MaxES), 0.2, 3.2,dataindex);
                        setdatacell(dataCell, Convert.ToString(classification), 0.4, 3.4,dataindex);
                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["CauseDescription"].ToString())), 0.6, 3.8,dataindex);
                        PCF = Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["CauseDescription"].ToString()));

                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["PrevControl"].ToString())), 0.6, 4.4,dataindex);
                        CPCP = Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["PrevControl"].ToString()));
                        
                        if (int.Parse(causedr["Occurance"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5,dataindex);
                            Occ = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(causedr["Occurance"].ToString()), 0.2, 5,dataindex);
                            Occ = causedr["Occurance"].ToString();
                        }
                        
                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["DetControl"].ToString())), 0.6, 5.2,dataindex);
                        CPCD = Convert.ToString(ReplaceUnderscore_SingleQuotes(causedr["DetControl"].ToString()));
                        
                        if (int.Parse(causedr["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.8,dataindex);
                            Det = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(causedr["Detection"].ToString()), 0.2, 5.8,dataindex);
                            Det = causedr["Detection"].ToString();
                        }
              
                        // In this branch, after the RPN cell, dataCell is cast to StiText and
                        // TextOptions.Angle is set to 90, which rotates the text of whatever
                        // StiText dataCell refers to at that moment. The cast throws
                        // InvalidCastException if dataCell holds another component type.
                        if (int.Parse(causedr["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.5,6,dataindex);

                            ((StiText)dataCell).TextOptions.Angle = 90;
                            RPN = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(causedr["RPN"].ToString()), 0.5,6,dataindex);

                            ((StiText)dataCell).TextOptions.Angle = 90;
                            RPN = causedr["RPN"].ToString();
                           
                        }
                    }
                    // FindInnerCause runs only after all of this cause's slots and fields are set,
                    // so it sees the current cause's values rather than the previous cause's.
                    FindInnerCause(CauseID);
                }
                causedr.Close();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                // Same cause handling as the Access branch, over rows copied into a DataTable
                // before the loop. The nested FindInnerCause queries therefore run over in-memory
                // rows.
                SqlDataReader causedr = sqlcon.readCause(FMID);
                DataTable dt = new DataTable();
                dt.Load(causedr);
                foreach (DataRow dr in dt.Rows)
                {
                    Cfoundflag = true;

                    int CauseID = Convert.ToInt32(dr["CauseID"]);

                    if (!FirstflagCause)
                    {


                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString())), 0.6, 3.8,dataindex);
                        PCF = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString()));

                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString())), 0.6, 4.4,dataindex);
                        CPCP = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString()));
                        
                        if (int.Parse(dr["Occurance"].ToString()) == 0)
                        {
                           
                            setdatacell(dataCell, "", 0.2, 5,dataindex);
                            Occ = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(dr["Occurance"].ToString()), 0.2,5, dataindex);
                            Occ = dr["Occurance"].ToString();
                        }

                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString())), 0.6, 5.2,dataindex);
                        CPCD = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString()));
                        
                        if (int.Parse(dr["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.8,dataindex);
                            
                            Det = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(dr["Detection"].ToString()), 0.2, 5.8,dataindex);
                            Det = dr["Detection"].ToString();
                        }

                        if (int.Parse(dr["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.5, 6,dataindex);

                            RPN = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(dr["RPN"].ToString()), 0.5, 6,dataindex);

                            RPN = dr["RPN"].ToString();
                        }

                      

                        FirstflagCause = true;
                    }
                    else
                    {

                        setdatacell(dataCell, Convert.ToString(itemorprocessname), 0.8, 0, dataindex);
                        setdatacell(dataCell, Convert.ToString(function),0.5, 0.8,dataindex);
                        setdatacell(dataCell, Convert.ToString(requirement),0.7, 1.3,dataindex);
                        setdatacell(dataCell, Convert.ToString(PFM), 0.6, 2,dataindex);
                        setdatacell(dataCell, Convert.ToString(PEF), 0.6, 2.6,dataindex);
                        setdatacell(dataCell, Convert.ToString(MaxES), 0.2, 3.2,dataindex);
                        setdatacell(dataCell, Convert.ToString(classification), 0.4, 3.4,dataindex);
                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString())), 0.6, 3.8,dataindex);
                        PCF = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["CauseDescription"].ToString()));
                        
                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString())), 0.6, 4.4,dataindex);
                        CPCP = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["PrevControl"].ToString()));
                        
                        if (int.Parse(dr["Occurance"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5,dataindex);
                            Occ = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(dr["Occurance"].ToString()), 0.2, 5,dataindex);
                            Occ = dr["Occurance"].ToString();
                        }
                        
                        setdatacell(dataCell, Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString())), 0.6, 5.2,dataindex);
                        CPCD = Convert.ToString(ReplaceUnderscore_SingleQuotes(dr["DetControl"].ToString()));
                        
                        if (int.Parse(dr["Detection"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.2, 5.8,dataindex);
                            Det = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(dr["Detection"].ToString()), 0.2, 5.8,dataindex);
                            Det = dr["Detection"].ToString();
                        }

                        if (int.Parse(dr["RPN"].ToString()) == 0)
                        {
                            setdatacell(dataCell, "", 0.5,6,dataindex);

                            ((StiText)dataCell).TextOptions.Angle = 90;
                            RPN = "";
                        }
                        else
                        {
                            setdatacell(dataCell, Convert.ToString(dr["RPN"].ToString()), 0.5,6,dataindex);

                            ((StiText)dataCell).TextOptions.Angle = 90;
                            RPN = dr["RPN"].ToString();

                        }
                       
                    }
                    FindInnerCause(CauseID);
                }
            }

            // With no causes, 14 empty cells start at the cause slot (0.6, 3.8). The effect,
            // severity and classification slots were already written above in either case.
            if (Cfoundflag == false)
            {
                setdatacell(dataCell, "", 0.6, 3.8,dataindex);
                
                setdatacell(dataCell, "", 0.6, 4.4,dataindex);
                setdatacell(dataCell, "", 0.2, 5,dataindex);
                setdatacell(dataCell, "", 0.6, 5.2,dataindex);

                setdatacell(dataCell, "", 0.5, 5.8,dataindex);
                setdatacell(dataCell, "", 0.2, 6.3,dataindex);
              
                setdatacell(dataCell, "", 0.8, 6.5,dataindex);
                setdatacell(dataCell, "", 0.8, 7.3,dataindex);
                setdatacell(dataCell, "", 0.8, 8.1,dataindex);

                setdatacell(dataCell, "", 0.2, 8.9,dataindex);
                setdatacell(dataCell, "", 0.2, 9.1,dataindex);
                setdatacell(dataCell, "", 0.2, 9.3,dataindex);
                setdatacell(dataCell, "", 0.4, 9.5,dataindex);
                setdatacell(dataCell, "", 0.5, 9.9,dataindex);
            }
        }

        /// <summary>
        /// Counting counterpart of the cause part of FindInnerFailureMode. Each cause after the
        /// first adds one to Cntrow, matching the rows where FindInnerFailureMode re-writes the
        /// leading slots. FindCauseInner then counts inside each cause.
        /// </summary>
        protected void FindFailureModeInner(int FMID)
        {
            bool Flagcheck = false;
            bool FirstInnerData = false;

            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader causedr = con.readCause(FMID);

                while (causedr.Read())
                {
                    Flagcheck = true;
                    int CauseID = Convert.ToInt32(causedr["CauseID"]);

                    if (!FirstInnerData)
                    {
                        FirstInnerData = true;
                    }
                    else
                    {
                        // For example, a failure mode with four causes adds 3 here. Together with
                        // 2 extra functions and 1 extra requirement elsewhere under the same item,
                        // that makes 6.
                        Cntrow = Cntrow + 1;
                    }
                    FindCauseInner(CauseID);
                }
                causedr.Close();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader causedr = sqlcon.readCause(FMID);
                DataTable dt = new DataTable();
                dt.Load(causedr);
                foreach (DataRow dr in dt.Rows)
                {
                    Flagcheck = true;
                    int CauseID = Convert.ToInt32(dr["CauseID"]);

                    if (!FirstInnerData)
                    {
                        FirstInnerData = true;
                    }
                    else
                    {
                        Cntrow = Cntrow + 1;
                    }
                    FindCauseInner(CauseID);
                }
                causedr.Close();
            }
        }
#endregion
	}
}

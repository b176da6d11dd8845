/*
 * Builds report rows for one item by walking its functions, each function's requirements and each
 * requirement's failure modes, reading from an OleDb (Access) source or a SQL Server source chosen
 * by the Database setting. FindInnerItem, FindInnerFunction and FindInnerRequirment are the
 * drawing pass: each writes its level's text through setdatacell into dataCell at dataindex, using
 * A3 or A4 column positions, then calls the level below, ending in FindInnerFailureMode. Parent
 * text travels down through the shared fields function, requirement, PFM and classification, so
 * later child rows can repeat their parents' cells. FindItemInner, FindFunctionInner and
 * FindRequirementInner run the same queries as a counting pass: they write nothing, only add to
 * Cntrow, and end in FindFailureModeInner. When a level has no children, the drawing pass writes
 * empty cells from that level's column to the last one.
 */
using System;
using System.Data;
using System.Windows.Forms;




namespace FMEAWindows
{
    public partial class frmHomePage : Form
    {
        /// <summary>
        /// Draws the function column for item ItemID and, through FindInnerFunction, every column
        /// to its right. The first function goes into the current row's cells. Each later function
        /// also writes itemorprocessname again, so that row carries the item name too. None of the
        /// methods here changes dataCell or dataindex; each call passes them on as they are.
        /// </summary>
        protected void FindInnerItem(int ItemID)
        {
            // flag becomes true once any function row is seen and decides, after the loop, whether
            // blank cells are written; flag1 separates the first function from the later ones.
            Boolean flag = false;
            bool flag1 = false;

            // Only the exact strings AccessDB and SqlDB select a source. Any other setting skips
            // both branches and leaves flag false, so the blank-cell block at the end runs.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Access path: this reader stays open across the loop while FindInnerFunction runs
                // its own nested queries for each row, and it is closed only after the last row.
                System.Data.OleDb.OleDbDataReader readerProcess = con.readFuncDetails(ItemID);

                while (readerProcess.Read())
                {
                    flag = true;
                    // Convert.ToInt32 throws on a DBNull FunctionID, so every function row must
                    // have an ID. A DBNull description becomes an empty string through ToString.
                    int FuntionID = Convert.ToInt32(readerProcess["FunctionID"]);
                    // First function: only the function cell is written. This method does not
                    // write the item cell for this row.
                    if (!flag1)
                    {
                        // flagA3 and flagA4 are tested with separate ifs, not else-if, so if both
                        // are set both layouts are written. In every call in this file the last
                        // number equals the previous column's last number plus its first: A3 item
                        // (1, 0) then function (1.3, 1), because 0 + 1 = 1; A4 item (.8, 0) then
                        // function (.5, .8).
                        if (flagA3)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerProcess["FunctionDescription"].ToString()), 1.3, 1, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerProcess["FunctionDescription"].ToString()), .5, .8, dataindex);
                        }
                        // function keeps the cleaned text so that FindInnerFunction and
                        // FindInnerRequirment can write it again on their later rows.
                        function = ReplaceUnderscore_SingleQuotes(readerProcess["FunctionDescription"].ToString());

                        flag1 = true;
                    }
                    else
                    {
                        // Later functions: the item name is written first, as stored and without
                        // ReplaceUnderscore_SingleQuotes, then the function text. The counting
                        // pass adds one to Cntrow for each such later function.
                        if (flagA3)
                        {
                            setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerProcess["FunctionDescription"].ToString()), 1.3, 1, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, itemorprocessname, .8, 0, dataindex);

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerProcess["FunctionDescription"].ToString()), .5, .8, dataindex);
                        }
                        // Overwrites the previous function's text before the recursion below, so
                        // deeper levels repeat the right parent.
                        function = ReplaceUnderscore_SingleQuotes(readerProcess["FunctionDescription"].ToString());
                    }
                    // Trace for functions F1 (requirements R1, R2) and F2: write F1, recurse, R1
                    // shares the row, R2 writes item, F1 and R2; back here, F2 writes item and F2,
                    // then recurses for its requirements.
                    FindInnerFunction(FuntionID);

                }

                readerProcess.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // SQL path: every row is loaded into a DataTable before the loop, so the reader is
                // fully consumed before FindInnerFunction issues its nested queries. The loop body
                // is otherwise the same as the Access branch.
                System.Data.SqlClient.SqlDataReader readerProcess = sqlcon.readFuncDetails(ItemID);
                DataTable dtFunction = new System.Data.DataTable();
                dtFunction.Load(readerProcess);


                foreach (DataRow drFunction in dtFunction.Rows)
                {
                    flag = true;
                    int FuntionID = Convert.ToInt32(drFunction["FunctionID"]);
                    // Same first-versus-later split as the Access branch, with the same column
                    // positions for each layout.
                    if (!flag1)
                    {
                        if (flagA3)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drFunction["FunctionDescription"].ToString()), 1.3, 1, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drFunction["FunctionDescription"].ToString()), .5, .8, dataindex);
                        }
                        function = ReplaceUnderscore_SingleQuotes(drFunction["FunctionDescription"].ToString());

                        flag1 = true;
                    }
                    else
                    {
                        // Later SQL rows: item name at (1, 0) for A3 or (.8, 0) for A4, then the
                        // function text, as in the Access branch.
                        if (flagA3)
                        {
                            setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drFunction["FunctionDescription"].ToString()), 1.3, 1, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, itemorprocessname, .8, 0, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drFunction["FunctionDescription"].ToString()), .5, .8, dataindex);
                        }
                        function = ReplaceUnderscore_SingleQuotes(drFunction["FunctionDescription"].ToString());
                    }
                    FindInnerFunction(FuntionID);

                }
                // Closed after DataTable.Load and the whole loop, including every nested call.
                readerProcess.Close();
            }


            // No function row was found, or no database matched: each cell from the function
            // column to the last gets an empty string, 20 calls per layout. A3 runs from (1.3, 1)
            // to (0.5, 15.5); A4 from (.5, .8) to (.5, 9.9).
            if (!flag)
            {
                if (flagA3)
                {
                    setdatacell(dataCell, "", 1.3, 1, dataindex);
                    setdatacell(dataCell, "", 1.3, 2.3, dataindex);
                    setdatacell(dataCell, "", 1.4, 3.6, dataindex);
                    setdatacell(dataCell, "", 1.9, 5, dataindex);
                    setdatacell(dataCell, "", 0.3, 6.9, dataindex);
                    setdatacell(dataCell, "", 0.4, 7.2, dataindex);
                    setdatacell(dataCell, "", 1.3, 7.6, dataindex);
                    setdatacell(dataCell, "", 0.9, 8.9, dataindex);
                    setdatacell(dataCell, "", 0.2, 9.8, dataindex);
                    setdatacell(dataCell, "", 0.9, 10.0, dataindex);
                    setdatacell(dataCell, "", 0.4, 11.1, dataindex);
                    setdatacell(dataCell, "", 0.2, 10.9, dataindex);
                    setdatacell(dataCell, "", 1.1, 11.5, dataindex);
                    setdatacell(dataCell, "", 0.9, 12.6, dataindex);
                    setdatacell(dataCell, "", 1.0, 13.5, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.5, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.7, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.9, dataindex);
                    setdatacell(dataCell, "", 0.4, 15.1, dataindex);
                    setdatacell(dataCell, "", 0.5, 15.5, dataindex);
                }

                // The A4 blanks use the narrower positions, starting at the function column (.5,
                // .8).
                if (flagA4)
                {
                    setdatacell(dataCell, "", .5, .8, dataindex);
                    setdatacell(dataCell, "", .7, 1.3, dataindex);
                    setdatacell(dataCell, "", .6, 2.0, dataindex);
                    setdatacell(dataCell, "", .6, 2.6, dataindex);
                    setdatacell(dataCell, "", .2, 3.2, dataindex);
                    setdatacell(dataCell, "", .4, 3.4, dataindex);
                    setdatacell(dataCell, "", .6, 3.8, dataindex);
                    setdatacell(dataCell, "", .6, 4.4, dataindex);
                    setdatacell(dataCell, "", .2, 5.0, dataindex);
                    setdatacell(dataCell, "", .6, 5.2, dataindex);
                    setdatacell(dataCell, "", .5, 5.8, dataindex);
                    setdatacell(dataCell, "", .2, 6.3, dataindex);
                    setdatacell(dataCell, "", .8, 6.5, dataindex);
                    setdatacell(dataCell, "", .8, 7.3, dataindex);
                    setdatacell(dataCell, "", .8, 8.1, dataindex);
                    setdatacell(dataCell, "", .2, 8.9, dataindex);
                    setdatacell(dataCell, "", .2, 9.1, dataindex);
                    setdatacell(dataCell, "", .2, 9.3, dataindex);
                    setdatacell(dataCell, "", .4, 9.5, dataindex);
                    setdatacell(dataCell, "", .5, 9.9, dataindex);
                }
            }

        }

        /// <summary>
        /// Counting twin of FindInnerItem: it runs the same function query but writes no cells. For
        /// each function after the first it adds one to Cntrow, then counts the deeper levels
        /// through FindFunctionInner. At every level here, a node with n children adds n - 1.
        /// Example: F1 with 3 requirements and F2 with 1 add 1 here and 2 + 0 in FindFunctionInner,
        /// 3 in all, before failure modes are counted.
        /// </summary>
        protected void FindItemInner(int ItemID)
        {
            Boolean flag = false;
            bool flag1 = false;

            // Unlike the drawing methods, this one has no fallback: if the setting matches neither
            // value, nothing is counted.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                System.Data.OleDb.OleDbDataReader readerProcess = con.readFuncDetails(ItemID);

                while (readerProcess.Read())
                {
                    flag = true;
                    int FuntionID = Convert.ToInt32(readerProcess["FunctionID"]);
                    // The first function shares the row already counted for the item, so it adds
                    // nothing.
                    if (!flag1)
                    {

                        flag1 = true;
                    }
                    else
                    {
                        // Cntrow is only ever incremented in these methods and never reset, so
                        // totals build up across calls.
                        Cntrow++;
                    }
                    FindFunctionInner(FuntionID);

                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                System.Data.SqlClient.SqlDataReader readerProcess = sqlcon.readFuncDetails(ItemID);
                DataTable dtFunction = new System.Data.DataTable();
                // All rows are loaded before FindFunctionInner runs its nested queries, as in the
                // drawing pass.
                dtFunction.Load(readerProcess);


                foreach (DataRow drFunction in dtFunction.Rows)
                {
                    flag = true;
                    int FuntionID = Convert.ToInt32(drFunction["FunctionID"]);
                    if (!flag1)
                    {
                        flag1 = true;
                    }
                    else
                    {
                        Cntrow++;
                    }
                    FindFunctionInner(FuntionID);

                }
                readerProcess.Close();
            }
        }

        /// <summary>
        /// Draws the requirement column for one function and, through FindInnerRequirment, the
        /// failure mode columns. The first requirement shares the current row. Each later one first
        /// writes the item name and the stored function text, then its own text. It depends on
        /// function having been set by FindInnerItem before this call.
        /// </summary>
        protected void FindInnerFunction(int FunctionID)
        {
            Boolean flag = false;
            bool flag1 = false;

            if (Properties.Settings.Default.Database == "AccessDB")
            {

                // Access path: the reader stays open while FindInnerRequirment runs nested queries
                // for each requirement, and is closed after the loop.
                System.Data.OleDb.OleDbDataReader readerRequirment = con.readReqDetails(FunctionID);

                while (readerRequirment.Read())
                {
                    flag = true;
                    // A DBNull ReqID makes Convert.ToInt32 throw.
                    int ReqID = Convert.ToInt32(readerRequirment["ReqID"]);
                    if (!flag1)
                    {
                        // First requirement: A3 writes at (1.3, 2.3), since 1 + 1.3 = 2.3; A4
                        // writes at (.7, 1.3), since .8 + .5 = 1.3.
                        if (flagA3)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerRequirment["ReqDescription"].ToString()), 1.3, 2.3, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerRequirment["ReqDescription"].ToString()), .7, 1.3, dataindex);
                        }

                        // requirement carries this text down to FindInnerRequirment, which repeats
                        // it on later failure mode rows.
                        requirement = ReplaceUnderscore_SingleQuotes(readerRequirment["ReqDescription"].ToString());
                        flag1 = true;
                    }
                    else
                    {
                        // Later requirements rebuild the parent cells from stored values: item (1,
                        // 0), function (1.3, 1), then the requirement (1.3, 2.3) for A3, and the
                        // A4 equivalents below.
                        if (flagA3)
                        {
                            setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);

                            setdatacell(dataCell, function, 1.3, 1, dataindex);

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerRequirment["ReqDescription"].ToString()), 1.3, 2.3, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, itemorprocessname, .8, 0, dataindex);

                            setdatacell(dataCell, function, .5, .8, dataindex);

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerRequirment["ReqDescription"].ToString()), .7, 1.3, dataindex);
                        }
                        requirement = ReplaceUnderscore_SingleQuotes(readerRequirment["ReqDescription"].ToString());
                    }
                    // Called after requirement is set, so the failure mode level sees this
                    // requirement's text.
                    FindInnerRequirment(ReqID);

                }
                readerRequirment.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {

                // SQL path: the requirement rows are loaded into a DataTable before any nested
                // query runs. The body is otherwise the same as the Access branch.
                System.Data.SqlClient.SqlDataReader readerRequirment = sqlcon.readReqDetails(FunctionID);
                DataTable dtRequirment = new System.Data.DataTable();
                dtRequirment.Load(readerRequirment);

                foreach (DataRow drRequirment in dtRequirment.Rows)
                {
                    flag = true;
                    int ReqID = Convert.ToInt32(drRequirment["ReqID"]);
                    // The first SQL row writes only the requirement cell, as in the Access branch.
                    if (!flag1)
                    {
                        if (flagA3)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drRequirment["ReqDescription"].ToString()), 1.3, 2.3, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drRequirment["ReqDescription"].ToString()), .7, 1.3, dataindex);
                        }

                        requirement = ReplaceUnderscore_SingleQuotes(drRequirment["ReqDescription"].ToString());
                        flag1 = true;
                    }
                    else
                    {
                        // Later SQL rows repeat item and function before the requirement, as in
                        // the Access branch.
                        if (flagA3)
                        {
                            setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);

                            setdatacell(dataCell, function, 1.3, 1, dataindex);

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drRequirment["ReqDescription"].ToString()), 1.3, 2.3, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, itemorprocessname, .8, 0, dataindex);

                            setdatacell(dataCell, function, .5, .8, dataindex);

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drRequirment["ReqDescription"].ToString()), .7, 1.3, dataindex);
                        }
                        requirement = ReplaceUnderscore_SingleQuotes(drRequirment["ReqDescription"].ToString());
                    }
                    FindInnerRequirment(ReqID);

                }
                // Closed after the loop and every FindInnerRequirment call have finished.
                readerRequirment.Close();
            }


            // No requirement rows: 19 empty cells per layout, from the requirement column (A3 2.3,
            // A4 1.3) to the last. The item and function cells already in this row are left as
            // they are.
            if (!flag)
            {
                if (flagA3)
                {
                    setdatacell(dataCell, "", 1.3, 2.3, dataindex);
                    setdatacell(dataCell, "", 1.4, 3.6, dataindex);
                    setdatacell(dataCell, "", 1.9, 5, dataindex);
                    setdatacell(dataCell, "", 0.3, 6.9, dataindex);
                    setdatacell(dataCell, "", 0.4, 7.2, dataindex);
                    setdatacell(dataCell, "", 1.3, 7.6, dataindex);
                    setdatacell(dataCell, "", 0.9, 8.9, dataindex);
                    setdatacell(dataCell, "", 0.2, 9.8, dataindex);
                    setdatacell(dataCell, "", 0.9, 10.0, dataindex);
                    setdatacell(dataCell, "", 0.2, 10.9, dataindex);
                    setdatacell(dataCell, "", 0.4, 11.1, dataindex);
                    setdatacell(dataCell, "", 1.1, 11.5, dataindex);
                    setdatacell(dataCell, "", 0.9, 12.6, dataindex);
                    setdatacell(dataCell, "", 1.0, 13.5, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.5, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.7, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.9, dataindex);
                    setdatacell(dataCell, "", 0.4, 15.1, dataindex);
                    setdatacell(dataCell, "", 0.5, 15.5, dataindex);
                }

                if (flagA4)
                {
                    setdatacell(dataCell, "", .7, 1.3, dataindex);
                    setdatacell(dataCell, "", .6, 2.0, dataindex);
                    setdatacell(dataCell, "", .6, 2.6, dataindex);
                    setdatacell(dataCell, "", .2, 3.2, dataindex);
                    setdatacell(dataCell, "", .4, 3.4, dataindex);
                    setdatacell(dataCell, "", .6, 3.8, dataindex);
                    setdatacell(dataCell, "", .6, 4.4, dataindex);
                    setdatacell(dataCell, "", .2, 5.0, dataindex);
                    setdatacell(dataCell, "", .6, 5.2, dataindex);
                    setdatacell(dataCell, "", .5, 5.8, dataindex);
                    setdatacell(dataCell, "", .2, 6.3, dataindex);
                    setdatacell(dataCell, "", .8, 6.5, dataindex);
                    setdatacell(dataCell, "", .8, 7.3, dataindex);
                    setdatacell(dataCell, "", .8, 8.1, dataindex);
                    setdatacell(dataCell, "", .2, 8.9, dataindex);
                    setdatacell(dataCell, "", .2, 9.1, dataindex);
                    setdatacell(dataCell, "", .2, 9.3, dataindex);
                    setdatacell(dataCell, "", .4, 9.5, dataindex);
                    setdatacell(dataCell, "", .5, 9.9, dataindex);
                }
            }
        }

        /// <summary>
        /// Counting twin of FindInnerFunction for one function's requirements. Each requirement
        /// after the first adds one to Cntrow, and every requirement is passed to
        /// FindRequirementInner. A function with no requirements adds nothing; FindInnerFunction
        /// likewise writes its blanks into the current row.
        /// </summary>
        protected void FindFunctionInner(int FunctionID)
        {
            Boolean flag = false;
            bool flag1 = false;

            if (Properties.Settings.Default.Database == "AccessDB")
            {

                System.Data.OleDb.OleDbDataReader readerRequirment = con.readReqDetails(FunctionID);

                while (readerRequirment.Read())
                {
                    flag = true;
                    int ReqID = Convert.ToInt32(readerRequirment["ReqID"]);
                    // The first requirement shares the function's row, so it is not counted.
                    if (!flag1)
                    {

                        flag1 = true;
                    }
                    else
                    {
                        // Each later requirement adds one row. With 3 requirements, Cntrow grows
                        // by 2 here.
                        Cntrow++;
                    }
                    FindRequirementInner(ReqID);

                }
                readerRequirment.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The SQL rows are loaded fully before FindRequirementInner issues its nested
                // queries.
                System.Data.SqlClient.SqlDataReader readerRequirment = sqlcon.readReqDetails(FunctionID);
                DataTable dtRequirment = new System.Data.DataTable();
                dtRequirment.Load(readerRequirment);

                foreach (DataRow drRequirment in dtRequirment.Rows)
                {
                    flag = true;
                    int ReqID = Convert.ToInt32(drRequirment["ReqID"]);
                    if (!flag1)
                    {

                        flag1 = true;
                    }
                    else
                    {
                        Cntrow++;
                    }
                    FindRequirementInner(ReqID);

                }
                readerRequirment.Close();
            }
        }

        /// <summary>
        /// Draws the failure mode column for one requirement and passes each failure mode ID to
        /// FindInnerFailureMode. Before that call it sets PFM and classification, so they hold this
        /// failure mode's values during it. Later failure modes first write the three stored parent
        /// values (item, function, requirement), then their own text at (1.4, 3.6) for A3 or (.6,
        /// 2.0) for A4.
        /// </summary>
        protected void FindInnerRequirment(int ReqID)
        {
            Boolean flag = false;
            bool flag1 = false;

            if (Properties.Settings.Default.Database == "AccessDB")
            {

                System.Data.OleDb.OleDbDataReader readerFailureMode = con.readFMDetails(ReqID);

                while (readerFailureMode.Read())
                {
                    flag = true;
                    // A DBNull FailureModeID makes Convert.ToInt32 throw.
                    int FailureModeID = Convert.ToInt32(readerFailureMode["FailureModeID"]);
                    if (!flag1)
                    {
                        // First failure mode: A3 writes at 3.6, since 2.3 + 1.3 = 3.6; A4 writes
                        // at 2.0, since 1.3 + .7 = 2.0.
                        if (flagA3)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerFailureMode["FailureModeDescription"].ToString()), 1.4, 3.6, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerFailureMode["FailureModeDescription"].ToString()), .6, 2.0, dataindex);
                        }
                        // PFM stores the cleaned description. FindInnerFailureMode is called right
                        // after, so it runs with this value.
                        PFM = ReplaceUnderscore_SingleQuotes(readerFailureMode["FailureModeDescription"].ToString());
                        // The placeholder - Select - becomes an empty classification. Any other
                        // value, including an empty string from DBNull, is kept as read and is not
                        // passed through ReplaceUnderscore_SingleQuotes.
                        if (readerFailureMode["Classification"].ToString() == "- Select -")
                            classification = "";
                        else
                            classification = readerFailureMode["Classification"].ToString();
                        flag1 = true;
                    }
                    else
                    {
                        // Later failure modes repeat item (1, 0), function (1.3, 1) and
                        // requirement (1.3, 2.3) before their own text in A3.
                        if (flagA3)
                        {
                            setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);

                            setdatacell(dataCell, function, 1.3, 1, dataindex);

                            setdatacell(dataCell, requirement, 1.3, 2.3, dataindex);

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerFailureMode["FailureModeDescription"].ToString()), 1.4, 3.6, dataindex);

                        }
                        // The A4 repeats use (0.8, 0), (.5, .8) and (.7, 1.3), then the failure
                        // mode at (.6, 2.0).
                        if (flagA4)
                        {
                            setdatacell(dataCell, itemorprocessname, 0.8, 0, dataindex);

                            setdatacell(dataCell, function, .5, .8, dataindex);

                            setdatacell(dataCell, requirement, .7, 1.3, dataindex);

                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(readerFailureMode["FailureModeDescription"].ToString()), .6, 2.0, dataindex);
                        }
                        PFM = ReplaceUnderscore_SingleQuotes(readerFailureMode["FailureModeDescription"].ToString());
                        if (readerFailureMode["Classification"].ToString() == "- Select -")
                            classification = "";
                        else
                            classification = readerFailureMode["Classification"].ToString();
                    }
                    // Called for every failure mode, including the first, after PFM and
                    // classification are set for it.
                    FindInnerFailureMode(FailureModeID);

                }
                // Closed only after every nested FindInnerFailureMode call has returned.
                readerFailureMode.Close();

            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {

                // SQL path: the failure mode rows are loaded into a DataTable before the loop, so
                // FindInnerFailureMode runs after this reader's rows have all been read.
                System.Data.SqlClient.SqlDataReader readerFailureMode = sqlcon.readFMDetails(ReqID);

                DataTable dtFailuremode = new System.Data.DataTable();
                dtFailuremode.Load(readerFailureMode);

                foreach (DataRow drFailureMode in dtFailuremode.Rows)
                {
                    flag = true;
                    int FailureModeID = Convert.ToInt32(drFailureMode["FailureModeID"]);
                    if (!flag1)
                    {
                        if (flagA3)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drFailureMode["FailureModeDescription"].ToString()), 1.4, 3.6, dataindex);
                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drFailureMode["FailureModeDescription"].ToString()), .6, 2.0, dataindex);
                        }
                        PFM = ReplaceUnderscore_SingleQuotes(drFailureMode["FailureModeDescription"].ToString());
                        // Same placeholder rule as the Access branch: - Select - becomes an empty
                        // string.
                        if (drFailureMode["Classification"].ToString() == "- Select -")
                            classification = "";
                        else
                            classification = drFailureMode["Classification"].ToString();
                        flag1 = true;
                    }
                    else
                    {
                        // Later SQL rows write the same parent cells and positions as the Access
                        // branch.
                        if (flagA3)
                        {
                            setdatacell(dataCell, itemorprocessname, 1, 0, dataindex);
                            setdatacell(dataCell, function, 1.3, 1, dataindex);
                            setdatacell(dataCell, requirement, 1.3, 2.3, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drFailureMode["FailureModeDescription"].ToString()), 1.4, 3.6, dataindex);

                        }
                        if (flagA4)
                        {
                            setdatacell(dataCell, itemorprocessname, 0.8, 0, dataindex);
                            setdatacell(dataCell, function, .5, .8, dataindex);
                            setdatacell(dataCell, requirement, .7, 1.3, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drFailureMode["FailureModeDescription"].ToString()), .6, 2.0, dataindex);
                        }
                        PFM = ReplaceUnderscore_SingleQuotes(drFailureMode["FailureModeDescription"].ToString());
                        if (drFailureMode["Classification"].ToString() == "- Select -")
                            classification = "";
                        else
                            classification = drFailureMode["Classification"].ToString();

                    }
                    // Recurses with this row's ID once PFM and classification hold its values.
                    FindInnerFailureMode(FailureModeID);
                }

            }

            // No failure mode rows, or no database matched: 18 empty cells per layout, from the
            // failure mode column (A3 3.6, A4 2.0) to the last. The three parent cells already
            // written stay untouched.
            if (!flag)
            {
                if (flagA3)
                {
                    setdatacell(dataCell, "", 1.4, 3.6, dataindex);
                    setdatacell(dataCell, "", 1.9, 5, dataindex);
                    setdatacell(dataCell, "", 0.3, 6.9, dataindex);
                    setdatacell(dataCell, "", 0.4, 7.2, dataindex);
                    setdatacell(dataCell, "", 1.3, 7.6, dataindex);
                    setdatacell(dataCell, "", 0.9, 8.9, dataindex);
                    setdatacell(dataCell, "", 0.2, 9.8, dataindex);
                    setdatacell(dataCell, "", 0.9, 10.0, dataindex);
                    setdatacell(dataCell, "", 0.4, 10.9, dataindex);
                    setdatacell(dataCell, "", 0.2, 11.1, dataindex);
                    setdatacell(dataCell, "", 1.1, 11.5, dataindex);
                    setdatacell(dataCell, "", 0.9, 12.6, dataindex);
                    setdatacell(dataCell, "", 1.0, 13.5, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.5, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.7, dataindex);
                    setdatacell(dataCell, "", 0.2, 14.9, dataindex);
                    setdatacell(dataCell, "", 0.4, 15.1, dataindex);
                    setdatacell(dataCell, "", 0.5, 15.5, dataindex);
                }

                if (flagA4)
                {
                    setdatacell(dataCell, "", 0.6, 2.0, dataindex);
                    setdatacell(dataCell, "", 0.6, 2.6, dataindex);
                    setdatacell(dataCell, "", .2, 3.2, dataindex);
                    setdatacell(dataCell, "", 0.4, 3.4, dataindex);
                    setdatacell(dataCell, "", .6, 3.8, dataindex);
                    setdatacell(dataCell, "", .6, 4.4, dataindex);
                    setdatacell(dataCell, "", .2, 5.0, dataindex);
                    setdatacell(dataCell, "", .6, 5.2, dataindex);
                    setdatacell(dataCell, "", .5, 5.8, dataindex);
                    setdatacell(dataCell, "", .2, 6.3, dataindex);
                    setdatacell(dataCell, "", .8, 6.5, dataindex);
                    setdatacell(dataCell, "", .8, 7.3, dataindex);
                    setdatacell(dataCell, "", .8, 8.1, dataindex);
                    setdatacell(dataCell, "", .2, 8.9, dataindex);
                    setdatacell(dataCell, "", .2, 9.1, dataindex);
                    setdatacell(dataCell, "", .2, 9.3, dataindex);
                    setdatacell(dataCell, "", .4, 9.5, dataindex);
                    setdatacell(dataCell, "", .5, 9.9, dataindex);
                }
            }
        }

        /// <summary>
        /// Counting twin of FindInnerRequirment: each failure mode after the first adds one to
        /// Cntrow, and every failure mode ID goes to FindFailureModeInner. It reads ID columns only
        /// and sets none of the shared text fields.
        /// </summary>
        protected void FindRequirementInner(int ReqID)
        {
            Boolean flag = false;
            bool flag1 = false;

            if (Properties.Settings.Default.Database == "AccessDB")
            {

                System.Data.OleDb.OleDbDataReader readerFailureMode = con.readFMDetails(ReqID);

                while (readerFailureMode.Read())
                {
                    flag = true;
                    int FailureModeID = Convert.ToInt32(readerFailureMode["FailureModeID"]);
                    // The first failure mode shares the requirement's row, so it is not counted.
                    if (!flag1)
                    {

                        flag1 = true;
                    }
                    else
                    {
                        // Each later failure mode adds one row. With 4 failure modes, Cntrow grows
                        // by 3 here.
                        Cntrow++;
                    }
                    // FindFailureModeInner carries the count one level further down.
                    FindFailureModeInner(FailureModeID);

                }
                readerFailureMode.Close();

            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {

                System.Data.SqlClient.SqlDataReader readerFailureMode = sqlcon.readFMDetails(ReqID);

                DataTable dtFailuremode = new System.Data.DataTable();
                // All SQL rows are loaded before FindFailureModeInner runs, as in the other SQL
                // branches.
                dtFailuremode.Load(readerFailureMode);

                foreach (DataRow drFailureMode in dtFailuremode.Rows)
                {
                    flag = true;
                    int FailureModeID = Convert.ToInt32(drFailureMode["FailureModeID"]);
                    if (!flag1)
                    {
                        flag1 = true;
                    }
                    else
                    {
                        // Same rule as the Access branch: one extra row for each failure mode
                        // after the first.
                        Cntrow++;
                    }
                    FindFailureModeInner(FailureModeID);
                }
                readerFailureMode.Close();

            }

        }
    }
}

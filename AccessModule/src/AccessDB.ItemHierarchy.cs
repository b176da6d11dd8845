/*
 * Reads, counts, inserts, updates, reorders, deletes and searches rows of a tree kept in Access
 * tables. The tree runs from items under an FMEA, to functions under an item, to requirements
 * under a function, to failure modes under a requirement, with effect, cause and action tables
 * hanging off failure modes and causes. Every method opens the shared connection con when it is
 * closed and never closes it, so the connection stays open from one call to the next. Reader
 * methods return a live OleDbDataReader and also store it in the shared field readDtls, which each
 * such call overwrites. Insert, update, reorder and delete methods only build a command on con and
 * return it, so nothing changes until the caller executes it. Rows are found by parent ID plus
 * description text, and the count methods report how many rows already carry a description under a
 * parent, so a caller can catch a duplicate before inserting or renaming.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using ADODB;
using ADOX;

namespace AccessModule
{
    public partial class AccessDB
    {
        /// <summary>
        /// Returns the functions of one item, ordered by DisplayOrder, as an open reader that the
        /// caller must read and close; readDtls refers to the same reader afterwards. The integer
        /// ID is written into the SQL as text, so only that item's rows match, and an unknown ID
        /// gives a reader with no rows.
        /// </summary>
        public OleDbDataReader readFuncDetails(int ItemID) 
        {
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblItemFunctionMaster WHERE ItemID = " + ItemID.ToString() + " ORDER BY DisplayOrder", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Fetches the single function row whose FunctionID matches; the reader is empty when the
        /// ID does not exist, and the caller owns and closes it.
        /// </summary>
        public OleDbDataReader readItemFuncDetails(int FuncID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblItemFunctionMaster WHERE FunctionID = " + FuncID.ToString(), con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        //Check Function description count
        public int readCountReq(int FuncID)
        {
            // COUNT over the requirement rows under this function. A function with no requirements
            // gives 0 rather than an error, because COUNT always yields one row. Example: three
            // requirement rows with FunctionID 7 make readCountReq(7) return 3.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(ReqID) FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID.ToString(), con);
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }
        //read required Function from FunctionReqMaster and sort function based on Display order
        public OleDbDataReader readReqDetails(int FuncID)
        {
            // One level below readFuncDetails: the requirements of a function, sorted by
            // DisplayOrder, returned as an open reader the caller must close.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID.ToString() + " ORDER BY DisplayOrder", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }


        public OleDbDataReader readFuncReqDetails(int ReqID)
        {
            // Looks up one requirement by its ReqID; the reader is empty when no row has that ID.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFunctionReqMaster WHERE ReqID = " + ReqID.ToString(), con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        //Check Requirment description count
        public int readCountFM(int ReqID)
        {
            // Counts failure modes under one requirement; 0 means the requirement has no child
            // failure modes. Example: two failure mode rows with ReqID 4 make the result 2.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(FailureModeID) FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID.ToString(), con);
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }
        //read Failure modes from ReqFailureModeMaster and sort Failure modes based on Display order
        public OleDbDataReader readFMDetails(int ReqID)
        {
            // Failure modes of one requirement in DisplayOrder, as an open reader stored in
            // readDtls.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID.ToString() + " ORDER BY DisplayOrder", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader readReqFMDetails(int FMID)
        {
            // Returns the single failure mode row with this FailureModeID; readFailureMode further
            // down runs the same query.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblReqFailureModeMaster WHERE FailureModeID = " + FMID.ToString(), con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds, but does not run, an INSERT for a new item row, so the caller has to execute the
        /// returned command, for example with ExecuteNonQuery. The new ItemID is not returned;
        /// getItemID can find it afterwards from FmeaID and the description.
        /// </summary>
        public OleDbCommand insertNewItem(int FmeaID, string ItemDesc, int DispOrd,string processstepid)
        {
            //New Item is inserted into FMEAItemMaster with a description and display order
           if (con.State == ConnectionState.Closed) con.Open();
           OleDbCommand insertNewItem = new OleDbCommand("INSERT INTO tblFMEAItemMaster(FmeaID, ItemDescription, DisplayOrder,ProcessStepID) " + "VALUES(@FmeaID, @ItemDescription, @DisplayOrder, @ProcessStepID)", con);
            // OleDb fills the placeholders in the order the parameters are added, not by name. The
            // four Add calls must therefore stay in the same order as the VALUES list. The fourth
            // value fills @ProcessStepID even though it is added under the name @ProcessOrder.
            insertNewItem.Parameters.Add("@FmeaID", OleDbType.Integer).Value = FmeaID;
            insertNewItem.Parameters.Add("@ItemDescription", OleDbType.VarChar).Value = ItemDesc;
            insertNewItem.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
            insertNewItem.Parameters.Add("@ProcessOrder", OleDbType.VarChar).Value = processstepid;
           return insertNewItem;
        }
        //New Function insert into database function insert query string
        public OleDbCommand insertNewFunc(int ItemID, string FuncDesc, int DispOrd)
        {
            // Builds an unexecuted INSERT for a function under ItemID. The three Add calls follow
            // the VALUES order because binding is by position.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand insertNewFunc = new OleDbCommand("INSERT INTO tblItemFunctionMaster(ItemID, FunctionDescription, DisplayOrder) " + "VALUES(@ItemID, @FunctionDescription, @DisplayOrder)", con);
            insertNewFunc.Parameters.Add("@ItemID", OleDbType.Integer).Value = ItemID;
            insertNewFunc.Parameters.Add("@FunctionDescription", OleDbType.VarChar).Value = FuncDesc;
            insertNewFunc.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
            return insertNewFunc;
        }
        //New Requirment insert into database function insert query string
        public OleDbCommand insertNewReq(int FuncID, string ReqDesc, int DispOrd)
        {
            // Builds an unexecuted INSERT for a requirement under FuncID, with parameters added in
            // VALUES order.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand insertNewReq = new OleDbCommand("INSERT INTO tblFunctionReqMaster(FunctionID, ReqDescription, DisplayOrder) " + "VALUES(@FunctionID, @ReqDescription, @DisplayOrder)", con);
            insertNewReq.Parameters.Add("@FunctionID", OleDbType.Integer).Value = FuncID;
            insertNewReq.Parameters.Add("@ReqDescription", OleDbType.VarChar).Value = ReqDesc;
            insertNewReq.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
            return insertNewReq;
        }
        //New Failure mode insert into database function insert query string
        public OleDbCommand insertNewFM(int ReqID, string FMDesc, int DispOrd,string classification)
        {
            // Builds an unexecuted INSERT for a failure mode under ReqID, including its
            // classification text. The four values bind by position, so their Add order must match
            // the column list.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand insertNewFM = new OleDbCommand("INSERT INTO tblReqFailureModeMaster(ReqID, FailureModeDescription, DisplayOrder, Classification) " + "VALUES(@ReqID, @FailureModeDescription, @DisplayOrder, @Classification)", con);
            insertNewFM.Parameters.Add("@ReqID", OleDbType.Integer).Value = ReqID;
            insertNewFM.Parameters.Add("@FailureModeDescription", OleDbType.VarChar).Value = FMDesc;
            insertNewFM.Parameters.Add("@DisplayOrder", OleDbType.Integer).Value = DispOrd;
            insertNewFM.Parameters.Add("@Classification", OleDbType.VarChar).Value = classification;
            return insertNewFM;
        }
        //Get count of Same Item with the same description
        public int getSameItemCnt(int FmeaID, string ItemDesc)
        {
            // Counts items in this FMEA whose description equals ItemDesc. A null ItemDesc is sent
            // as an empty string, so it matches rows whose description is empty, not rows where
            // the column is NULL. Example: if the FMEA already holds one item with the same text,
            // the result is 1 and the caller can refuse the insert.
            if (con.State == ConnectionState.Closed) con.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID.ToString() + " AND ItemDescription = @ItemDescription", con);
            cmd.Parameters.Add("@ItemDescription", OleDbType.VarChar).Value = ItemDesc ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }

        public int getSameProcessstepCnt(int FmeaID, string processstep)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Same duplicate check as getSameItemCnt, but on ProcessStepID within the FMEA; a null
            // step ID is compared as an empty string.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID.ToString() + " AND ProcessStepID = @ProcessStepID", con);
            cmd.Parameters.Add("@ProcessStepID", OleDbType.VarChar).Value = processstep ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }




        //Get Count of Same Item excluding the itemid that im editing
        public int getSameItemCntEdit(int FmeaID, string ItemDesc, int ItemID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Like getSameItemCnt but leaves out the row being edited, so keeping an item's own
            // name does not count as a clash. Example: item 5 keeps its description unchanged;
            // getSameItemCnt returns 1 (itself) while this returns 0. A second item with that text
            // would make it 1.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID.ToString() + " AND ItemDescription = @ItemDescription AND ItemID <> " + ItemID.ToString(), con);
            cmd.Parameters.Add("@ItemDescription", OleDbType.VarChar).Value = ItemDesc ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }

        public int getSameprocessstepidCntEdit(int FmeaID, string processStepID, int ItemID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Duplicate check on ProcessStepID that ignores the row with ItemID, so an edit that
            // keeps the same step ID returns 0 unless another item in the FMEA uses it.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID.ToString() + " AND ProcessStepID = @ProcessStepID AND ItemID <> " + ItemID.ToString(), con);
            cmd.Parameters.Add("@ProcessStepID", OleDbType.VarChar).Value = processStepID ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }
        //Update item description 
        public OleDbCommand updateItemDtls(string NewItemDesc, int FmeaID, string ItemDesc)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Finds rows by the old description, not by ItemID, so every item in the FMEA with
            // that description is renamed. If none match, executing it affects zero rows and
            // raises no error. The new text is added first and the old text second, matching the
            // placeholder order.
            OleDbCommand updateItem = new OleDbCommand("UPDATE tblFMEAItemMaster SET ItemDescription = @NewItemDescription WHERE FmeaID = " + FmeaID.ToString() + " AND ItemDescription = @ItemDescription", con);
            updateItem.Parameters.Add("@NewItemDescription", OleDbType.VarChar).Value = NewItemDesc ?? "";
            updateItem.Parameters.Add("@ItemDescription", OleDbType.VarChar).Value = ItemDesc ?? "";
            return updateItem;
        }

        /// <summary>
        /// This changes both the description and the process step ID of the row with the given
        /// item ID.
        /// </summary>
        public OleDbCommand updateProcessStepDtls(string NewItemDesc, int FmeaID, string ItemDesc,string processstepid, int ItemID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // The placeholders appear in the order new description, step ID, old description,
            // item ID. The four Add calls below follow that order.
            OleDbCommand updateItem = new OleDbCommand("UPDATE tblFMEAItemMaster SET ItemDescription = @NewItemDescription, ProcessStepID = @ProcessStepID WHERE FmeaID = " + FmeaID.ToString() + " AND ItemDescription = @ItemDescription AND ItemID = @ItemID", con);
            updateItem.Parameters.Add("@NewItemDescription", OleDbType.VarChar).Value = NewItemDesc ?? "";
            updateItem.Parameters.Add("@ProcessStepID", OleDbType.VarChar).Value = processstepid ?? "";
            updateItem.Parameters.Add("@ItemDescription", OleDbType.VarChar).Value = ItemDesc ?? "";
            // With ItemID in the WHERE clause, only rows with this ID change, and only while their
            // stored description still equals ItemDesc; if the stored text differs, the command
            // updates nothing.
            updateItem.Parameters.Add("@ItemID", OleDbType.Integer).Value = ItemID;
            return updateItem;
        }
        //Get the ItemID of the specified FMEAID and Item description
        public int getItemID(int FmeaID, string ItemDesc)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // ExecuteScalar returns the first column of the first row. With no match it returns
            // null, and Convert.ToInt32 turns null into 0, so 0 means not found. If several items
            // share the description, the ID comes from whichever row the database returns first.
            OleDbCommand cmd = new OleDbCommand("SELECT ItemID FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID.ToString() + " AND ItemDescription = @ItemDescription", con);
            cmd.Parameters.Add("@ItemDescription", OleDbType.VarChar).Value = ItemDesc ?? "";
            int newItemID = Convert.ToInt32(cmd.ExecuteScalar());
            return newItemID;
        }
        //Get count of Same Function
        public int getSameFuncCnt(int ItemID, string FuncDesc)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Counts functions under the item with exactly this description; an empty result set
            // still gives 0 because of COUNT.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(FunctionID) FROM tblItemFunctionMaster WHERE ItemID = " + ItemID.ToString() + " AND FunctionDescription = @FunctionDescription", con);
            cmd.Parameters.Add("@FunctionDescription", OleDbType.VarChar).Value = FuncDesc ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }
        //Get function count wthout the function id i am editing
        public int getSameFuncCntEdit(int ItemID, string FuncDesc, int FuncID)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Function duplicate check that skips the function being edited, so an unchanged
            // description returns 0. Example: editing FunctionID 9 with its own text gives 0,
            // while another function under the item with that text gives 1.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(FunctionID) FROM tblItemFunctionMaster WHERE ItemID = " + ItemID.ToString() + " AND FunctionDescription = @FunctionDescription AND FunctionID <> " + FuncID.ToString(), con);
            cmd.Parameters.Add("@FunctionDescription", OleDbType.VarChar).Value = FuncDesc ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }
        //Update function into database function update query query string 
        public OleDbCommand updateFuncDtls(string NewFuncDesc, int ItemID, string FuncDesc)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Renames every function under ItemID whose description equals FuncDesc. It matches by
            // text, not by FunctionID, and binds the new value first and the old value second.
            OleDbCommand updateFunc = new OleDbCommand("UPDATE tblItemFunctionMaster SET FunctionDescription = @NewFunctionDescription WHERE ItemID = " + ItemID.ToString() + " AND FunctionDescription = @FunctionDescription", con);
            updateFunc.Parameters.Add("@NewFunctionDescription", OleDbType.VarChar).Value = NewFuncDesc ?? "";
            updateFunc.Parameters.Add("@FunctionDescription", OleDbType.VarChar).Value = FuncDesc ?? "";
            return updateFunc;
        }
        //Get FunctionID of the particul Item and Function description
        public int getFuncID(int ItemID, string FuncDesc)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Returns the FunctionID for this item and description, or 0 when no row matches
            // because Convert.ToInt32 maps the null from ExecuteScalar to 0.
            OleDbCommand cmd = new OleDbCommand("SELECT FunctionID FROM tblItemFunctionMaster WHERE ItemID = " + ItemID.ToString() + " AND FunctionDescription = @FunctionDescription", con);
            cmd.Parameters.Add("@FunctionDescription", OleDbType.VarChar).Value = FuncDesc ?? "";
            int newFuncID = Convert.ToInt32(cmd.ExecuteScalar());
            return newFuncID;
        }
        //Get count of same REquirment
        public int getSameReqCnt(int FuncID, string ReqDesc)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Counts requirements under the function with exactly this description, for a
            // duplicate check before an insert.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(ReqID) FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID.ToString() + " AND ReqDescription = @ReqDescription", con);
            cmd.Parameters.Add("@ReqDescription", OleDbType.VarChar).Value = ReqDesc ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }
        //Get Requirment count wthout the requirment id i am editing
        public int getSameReqCntEdit(int FuncID, string ReqDesc, int ReqID)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Requirement duplicate check that excludes ReqID itself, so re-saving a requirement
            // unchanged returns 0.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(ReqID) FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID.ToString() + " AND ReqDescription = @ReqDescription AND ReqID <> " + ReqID.ToString(), con);
            cmd.Parameters.Add("@ReqDescription", OleDbType.VarChar).Value = ReqDesc ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }
        //Update requirement into database requirement update query string 
        public OleDbCommand updateReqDtls(string NewReqDesc, int FuncID, string ReqDesc)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Renames all requirements under FuncID that carry the old description; parameters are
            // added in placeholder order, new before old.
            OleDbCommand updateReq = new OleDbCommand("UPDATE tblFunctionReqMaster SET ReqDescription = @NewReqDescription WHERE FunctionID = " + FuncID.ToString() + " AND ReqDescription = @ReqDescription", con);
            updateReq.Parameters.Add("@NewReqDescription", OleDbType.VarChar).Value = NewReqDesc ?? "";
            updateReq.Parameters.Add("@ReqDescription", OleDbType.VarChar).Value = ReqDesc ?? "";
            return updateReq;
        }
        //Get ReqID of the particular Function and Requirement description
        public int getReqID(int FuncID, string ReqDesc)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Returns the ReqID for this function and description, or 0 when none matches; with
            // duplicates, the first returned row wins.
            OleDbCommand cmd = new OleDbCommand("SELECT ReqID FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID.ToString() + " AND ReqDescription = @ReqDescription", con);
            cmd.Parameters.Add("@ReqDescription", OleDbType.VarChar).Value = ReqDesc ?? "";
            int newReqID = Convert.ToInt32(cmd.ExecuteScalar());
            return newReqID;
        }


        //Get count of same Failure mode
        public int getSameFMCnt(int ReqID, string FMDesc)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Counts failure modes under the requirement with this exact description; a null
            // description is compared as an empty string.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(FailureModeID) FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID.ToString() + " AND FailureModeDescription = @FailureModeDescription", con);
            cmd.Parameters.Add("@FailureModeDescription", OleDbType.VarChar).Value = FMDesc ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }
        //Get Failure mode count wthout the failure mode id i am editing
        public int getSameFMCntEdit(int ReqID, string FMDesc, int FMID)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Failure mode duplicate check that leaves out FMID, so an edit that keeps the same
            // text does not count itself.
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(FailureModeID) FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID.ToString() + " AND FailureModeDescription = @FailureModeDescription AND FailureModeID <> " + FMID.ToString(), con);
            cmd.Parameters.Add("@FailureModeDescription", OleDbType.VarChar).Value = FMDesc ?? "";
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            return cnt;
        }
        //Update failure mode into database failure mode update query string 
        public OleDbCommand updateFMDtls(string NewFMDesc,string NewClassification,int ReqID, string FMDesc)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Sets both description and classification on every failure mode under ReqID whose
            // description equals FMDesc. The three values bind by position in the order new
            // description, classification, old description, which the Add calls follow.
            OleDbCommand updateFM = new OleDbCommand("UPDATE tblReqFailureModeMaster SET FailureModeDescription = @NewFailureModeDescription, Classification = @Classification WHERE ReqID = " + ReqID.ToString() + " AND FailureModeDescription = @FailureModeDescription", con);
            updateFM.Parameters.Add("@NewFailureModeDescription", OleDbType.VarChar).Value = NewFMDesc ?? "";
            updateFM.Parameters.Add("@Classification", OleDbType.VarChar).Value = NewClassification ?? "";
            updateFM.Parameters.Add("@FailureModeDescription", OleDbType.VarChar).Value = FMDesc ?? "";
            return updateFM;
        }
        //Get FailureModeID of the particular Requirement and Failure mode description
        public int getFMID(int ReqID, string FMDesc)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // Returns the FailureModeID for this requirement and description, or 0 when nothing
            // matches.
            OleDbCommand cmd = new OleDbCommand("SELECT FailureModeID FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID.ToString() + " AND FailureModeDescription = @FailureModeDescription", con);
            cmd.Parameters.Add("@FailureModeDescription", OleDbType.VarChar).Value = FMDesc ?? "";
            int newFMID = Convert.ToInt32(cmd.ExecuteScalar());
            return newFMID;
        }
        public string getClassification(int ReqID, string FMDesc)
        {

            if (con.State == ConnectionState.Closed) con.Open();
            // A NULL Classification comes back as DBNull, whose ToString gives an empty string. If
            // no row matches, ExecuteScalar returns null and the ToString call throws a
            // NullReferenceException, so the caller must pass a pair that exists.
            OleDbCommand cmd = new OleDbCommand("SELECT Classification FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID.ToString() + " AND FailureModeDescription = @FailureModeDescription", con);
            cmd.Parameters.Add("@FailureModeDescription", OleDbType.VarChar).Value = FMDesc ?? "";
            string classification = cmd.ExecuteScalar().ToString();
            return classification; 
        }
        //Delete particular item from FMEAItemMaster based on ItemID
        public OleDbCommand deleteItem(int ItemID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Builds, without running, a delete of the one item row by ItemID, in Access's DELETE
            // * form. This command touches only tblFMEAItemMaster.
            OleDbCommand deleteItem = new OleDbCommand("DELETE * FROM tblFMEAItemMaster WHERE ItemID = " + ItemID.ToString(), con);
            return deleteItem;
        }
        //Delete particular Function from ItemFuncMaster based on FunctionID
        public OleDbCommand deleteFunction(int FuncID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Unexecuted delete of a function row by FunctionID; only tblItemFunctionMaster is
            // named in the statement.
            OleDbCommand deleteFunc = new OleDbCommand("DELETE * FROM tblItemFunctionMaster WHERE FunctionID = " + FuncID.ToString(), con);
            return deleteFunc;
        }
        //Delete particular Requirment from FunctionReqMaster based on ReqID
        public OleDbCommand deleteRequirement(int ReqID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Unexecuted delete of a requirement row by ReqID.
            OleDbCommand deleteReq = new OleDbCommand("DELETE * FROM tblFunctionReqMaster WHERE ReqID = " + ReqID.ToString(), con);
            return deleteReq;
        }
        //Delete particular Failure mode from ReqFailureModeMaster based on FailureModeID
        public OleDbCommand deleteFailureMode(int FMID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Unexecuted delete of a failure mode row by FailureModeID.
            OleDbCommand deleteFM = new OleDbCommand("DELETE * FROM tblReqFailureModeMaster WHERE FailureModeID = " + FMID.ToString(), con);
            return deleteFM;
        }
        //Get Item Description for the specified ItemID
        public string getItemDesc(int ItemID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // A NULL description becomes an empty string through DBNull.ToString. An ItemID with
            // no row makes ExecuteScalar return null, and ToString then throws.
            OleDbCommand cmd = new OleDbCommand("SELECT ItemDescription FROM tblFMEAItemMaster WHERE ItemID = " + ItemID.ToString(), con);
            string newItemDesc = cmd.ExecuteScalar().ToString();
            return newItemDesc;
        }
        //Get Process Step ID for the specified ItemID
        public string getProcessStepID(int ItemID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Same lookup as getItemDesc for ProcessStepID, with the same outcomes: an empty
            // string for NULL and an exception for a missing ItemID.
            OleDbCommand cmd = new OleDbCommand("SELECT ProcessStepID FROM tblFMEAItemMaster WHERE ItemID = " + ItemID.ToString(), con);
            string newProcessStepID = cmd.ExecuteScalar().ToString();
            return newProcessStepID;
        }
        //Update display order into FMEAItemMaster if there is a change in sequence of rows
        public OleDbCommand updateItemDisplayOrder(int FMEAId, string ItemDesc, int displayOrder)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // The integer order is written into the SQL as text, while the description goes in as
            // a parameter. Every item in the FMEA with that description gets the new order.
            // Example: displayOrder 3 and FMEAId 12 give SET DisplayOrder = 3 WHERE FmeaID = 12
            // plus the description match.
            OleDbCommand updateOrder = new OleDbCommand("UPDATE tblFMEAItemMaster SET DisplayOrder = " + displayOrder.ToString() + " WHERE FmeaID = " + FMEAId.ToString() + " AND ItemDescription = @ItemDescription", con);
            updateOrder.Parameters.Add("@ItemDescription", OleDbType.VarChar).Value = ItemDesc ?? "";
            return updateOrder;
        }


        public OleDbCommand updateProcessDisplayOrder(int FMEAId, string procstepid, int displayOrder)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Reorders items in the FMEA by ProcessStepID instead of by description; all rows
            // sharing that step ID receive the same DisplayOrder.
            OleDbCommand updateOrder = new OleDbCommand("UPDATE tblFMEAItemMaster SET DisplayOrder = " + displayOrder.ToString() + " WHERE FmeaID = " + FMEAId.ToString() + " AND ProcessStepID = @ProcessStepID", con);
            updateOrder.Parameters.Add("@ProcessStepID", OleDbType.VarChar).Value = procstepid ?? "";
            return updateOrder;
        }
        //Update display order into ItemFuncMaster if there is a change in sequence of rows
        public OleDbCommand updateFunctionDisplayOrder(int ItemId, string FuncDesc, int displayOrder)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Sets DisplayOrder for the functions under ItemId that match the description; the
            // command is returned for the caller to run.
            OleDbCommand updateOrder = new OleDbCommand("UPDATE tblItemFunctionMaster SET DisplayOrder = " + displayOrder.ToString() + " WHERE ItemID = " + ItemId.ToString() + " AND FunctionDescription = @FunctionDescription", con);
            updateOrder.Parameters.Add("@FunctionDescription", OleDbType.VarChar).Value = FuncDesc ?? "";
            return updateOrder;
        }
        //Update display order into FunctionReqMaster if there is a change in sequence of rows
        public OleDbCommand updateReqDisplayOrder(int FuncId, string ReqDesc, int displayOrder)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Sets DisplayOrder for the requirements under FuncId that match the description.
            OleDbCommand updateOrder = new OleDbCommand("UPDATE tblFunctionReqMaster SET DisplayOrder = " + displayOrder.ToString() + " WHERE FunctionID = " + FuncId.ToString() + " AND ReqDescription = @ReqDescription", con);
            updateOrder.Parameters.Add("@ReqDescription", OleDbType.VarChar).Value = ReqDesc ?? "";
            return updateOrder;
        }

        //Update display order into ReqFailureModeMaster if there is a change in sequence of rows
        public OleDbCommand updateFMDisplatOrder(int ReqId, string FMDesc, int displayOrder)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Sets DisplayOrder for the failure modes under ReqId that match the description.
            OleDbCommand updateOrder = new OleDbCommand("UPDATE tblReqFailureModeMaster SET DisplayOrder = " + displayOrder.ToString() + " WHERE ReqID = " + ReqId.ToString() + " AND FailureModeDescription = @FailureModeDescription", con);
            updateOrder.Parameters.Add("@FailureModeDescription", OleDbType.VarChar).Value = FMDesc ?? "";
            return updateOrder;
        }

        public OleDbCommand updateeffectDisplayOrder(int FMID, string effectdesc, int displayorder)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Sets DisplayOrder on effect rows found by their failure mode and exact effect text.
            OleDbCommand updateOrder = new OleDbCommand("UPDATE tblFailureModeEffect SET DisplayOrder = "+displayorder.ToString()+" WHERE FailureModeID = "+FMID.ToString()+" AND EffectDescription = @EffectDescription", con);
            updateOrder.Parameters.Add("@EffectDescription", OleDbType.VarChar).Value = effectdesc ?? "";
            return updateOrder;

        }

        public OleDbCommand updatecauseDisplayOrder(int FMID, string causedesc, int displayorder)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Sets DisplayOrder on cause rows found by failure mode and exact cause text.
            OleDbCommand updateOrder = new OleDbCommand("UPDATE tblFailureModeCause SET DisplayOrder = " + displayorder.ToString() + " WHERE FailureModeID = " + FMID.ToString() + " AND CauseDescription = @CauseDescription", con);
            updateOrder.Parameters.Add("@CauseDescription", OleDbType.VarChar).Value = causedesc ?? "";
            return updateOrder;
        }

        public OleDbCommand updateactionDisplayOrder(int causeid, int FMID, string reccactiondesc, int displayorder)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Action rows are found by both FailureModeID and CauseID plus the action text, so the
            // same text under another cause keeps its order.
            OleDbCommand updateOrder = new OleDbCommand("UPDATE tblCauseAction SET DisplayOrder = " + displayorder.ToString() + " WHERE FailureModeID = " + FMID.ToString() + " AND CauseID = " + causeid.ToString() + " AND ReccActionDescription = @ReccActionDescription", con);
            updateOrder.Parameters.Add("@ReccActionDescription", OleDbType.VarChar).Value = reccactiondesc ?? "";
            return updateOrder;
        }


        public OleDbDataReader searchItem(int FmeaID, string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // The search string goes to LIKE as given, and no wildcard characters are added here.
            // A caller wanting a partial match must include them; without them the match is exact.
            // The result lists distinct ItemIDs within one FMEA.
            cmd = new OleDbCommand("SELECT DISTINCT ItemID FROM tblFMEAItemMaster WHERE ItemDescription LIKE @SearchString AND FmeaID = " + FmeaID.ToString(), con);
            cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader searchFuncID(string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // Unlike searchFunction, this has no FMEA filter: it returns matching FunctionIDs from
            // every FMEA in the database.
            cmd = new OleDbCommand("SELECT DISTINCT FunctionID FROM tblItemFunctionMaster WHERE FunctionDescription LIKE @SearchString", con);
            cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader searchFunction(int FmeaID, string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // The comma join links each function to its item, so the result lists item IDs, not
            // function IDs. DISTINCT keeps an item once even when several of its functions match.
            cmd = new OleDbCommand("SELECT DISTINCT tblFMEAItemMaster.ItemID FROM tblFMEAItemMaster, tblItemFunctionMaster " +
                                    "WHERE FunctionDescription LIKE @SearchString AND FmeaID = " + FmeaID.ToString() + " AND tblFMEAItemMaster.ItemID = tblItemFunctionMaster.ItemID", con);
            cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader searchReqID(string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns matching ReqIDs across all FMEAs, since no FmeaID is applied.
            cmd = new OleDbCommand("SELECT DISTINCT ReqID FROM tblFunctionReqMaster WHERE ReqDescription LIKE @SearchString", con);
            cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader searchRequirement(int FmeaID, string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // Walks requirement to function to item through the equality conditions, so an FMEA's
            // items are returned when any requirement under them matches. Each item appears once.
            cmd = new OleDbCommand("SELECT DISTINCT tblFMEAItemMaster.ItemID FROM tblFMEAItemMaster, tblItemFunctionMaster, tblFunctionReqMaster " +
                                    "WHERE ReqDescription LIKE @SearchString AND FmeaID = " + FmeaID.ToString() + " AND tblFMEAItemMaster.ItemID = tblItemFunctionMaster.ItemID AND tblItemFunctionMaster.FunctionID = tblFunctionReqMaster.FunctionID", con);
            cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();

            return readDtls;
        }

        public OleDbDataReader searchFMID(string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns distinct FailureModeIDs whose description matches, with no FMEA restriction.
            cmd = new OleDbCommand("SELECT DISTINCT FailureModeID FROM tblReqFailureModeMaster WHERE FailureModeDescription LIKE @SearchString", con);
            cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader searchFailureMode(int FmeaID, string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // Joins four levels, failure mode up to item, and returns the distinct items in the
            // FMEA that have at least one matching failure mode beneath them.
            cmd = new OleDbCommand("SELECT DISTINCT tblFMEAItemMaster.ItemID FROM tblFMEAItemMaster, tblItemFunctionMaster, tblFunctionReqMaster, tblReqFailureModeMaster " +
                                    "WHERE FailureModeDescription LIKE @SearchString AND FmeaID = " + FmeaID.ToString() + " AND tblFMEAItemMaster.ItemID = tblItemFunctionMaster.ItemID AND tblItemFunctionMaster.FunctionID = tblFunctionReqMaster.FunctionID AND tblFunctionReqMaster.ReqID = tblReqFailureModeMaster.ReqID", con);
            cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader searchCauseID(string searchstr)
        {
                OleDbCommand cmd;
                if (con.State == ConnectionState.Closed) con.Open();
                // Returns distinct CauseIDs whose description matches, across all failure modes.
                cmd = new OleDbCommand("SELECT DISTINCT CauseID FROM tblFailureModeCause WHERE CauseDescription LIKE @SearchString", con);
                cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
                readDtls = cmd.ExecuteReader();
                return readDtls;
        }

        /// <summary>
        /// The string may match either PrevControl or DetControl, because the two conditions
        /// are joined by OR. A row where only one control matches is returned.
        /// </summary>
        public OleDbDataReader searchCauseIDCC(string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // Each placeholder needs its own parameter because binding is by position, so the same
            // search value is added twice, once per control column.
            cmd = new OleDbCommand("SELECT DISTINCT CauseID FROM tblFailureModeCause WHERE PrevControl LIKE @PrevSearchString OR DetControl LIKE @DetSearchString", con);
            cmd.Parameters.Add("@PrevSearchString", OleDbType.VarChar).Value = searchstr ?? "";
            cmd.Parameters.Add("@DetSearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader searchActionID(string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns distinct ActionIDs whose recommended action text matches the pattern.
            cmd = new OleDbCommand("SELECT DISTINCT ActionID FROM tblCauseAction WHERE ReccActionDescription LIKE @SearchString", con);
            cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader searchEffectID(string searchstr)
        {
            OleDbCommand cmd;
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns distinct EffectIDs whose effect text matches the pattern.
            cmd = new OleDbCommand("SELECT DISTINCT EffectID FROM tblFailureModeEffect WHERE EffectDescription LIKE @SearchString", con);
            cmd.Parameters.Add("@SearchString", OleDbType.VarChar).Value = searchstr ?? "";
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public OleDbDataReader readFailureMode(int FMID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Reads one failure mode row by ID, running the same query as readReqFMDetails.
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblReqFailureModeMaster WHERE FailureModeID = " + FMID.ToString(), con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public int getMaxSeverity(int FMID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // MAX over no rows yields a single NULL, which arrives as DBNull, so -1 means the
            // failure mode has no effects. The query runs twice, once for the test and once to
            // read the value. Example: effects with severities 4 and 8 return 8.
            OleDbCommand cmd = new OleDbCommand("SELECT MAX(EffSeverity) FROM tblFailureModeEffect WHERE FailureModeID = " + FMID.ToString(), con);
            int max = 0;
            if ((Object)cmd.ExecuteScalar() == DBNull.Value) max = -1;
            else max = Convert.ToInt32(cmd.ExecuteScalar());
            return max;
        }

        public OleDbDataReader readFMAttach(int FMID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            // Returns every attachment row for the failure mode as an open reader; with no
            // attachments the reader is empty.
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM tblFailureModeAttachments WHERE FailureModeID = " + FMID.ToString(), con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
    }
}

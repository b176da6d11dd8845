/*
 * Builds and runs SQL Server commands for a hierarchy in which each FMEA has items, items have
 * functions, functions have requirements and requirements have failure modes, and it also reorders
 * the effects, causes and actions under a failure mode. Every method opens the shared connection
 * con if it is closed and leaves it open. Insert, update, delete and reorder methods only build a
 * parameterized SqlCommand bound to con and return it unexecuted, so the caller decides when to
 * run it. Count and lookup methods call ExecuteScalar at once, and search methods keep their open
 * reader in the shared readDtls field and return it. Rows are mostly found by parent ID plus
 * description, so the duplicate-count methods are what let description-keyed updates hit a single
 * row.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

namespace SqlModule
{
    //This module holds all common database methods that can be called from any part of the code
    public partial class SqlDBModule
    {
        // To insert the new items, functions, requirements, failure modes, effects
        //......................... PROCESS, FUNCTION, REQUIREMENT AND FAILURE MODE LEVEL........................
        // insert new function
        public SqlCommand insertNewFunc(int ItemID, string FuncDesc, int DispOrd)
        {
            // The same guard starts every method. It opens con only when its state is Closed, and
            // nothing here closes it again, so one open connection carries every command built in
            // this class across calls.
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // The command is returned without being run, so nothing is written until the caller
            // executes it, for example with ExecuteNonQuery. The new FunctionID is not returned;
            // getFuncID with the same ItemID and description can read it back afterwards.
            SqlCommand sqlComm = new SqlCommand("INSERT INTO tblItemFunctionMaster(ItemID, FunctionDescription, DisplayOrder) VALUES(@ItemID, @FunctionDescription, @DisplayOrder)", con);
            sqlComm.Parameters.Add("@ItemID", SqlDbType.Int).Value = ItemID;
            // An NVarChar parameter added without a size takes its length from the string, so the
            // description is sent in full and the column's width is the only limit.
            sqlComm.Parameters.Add("@FunctionDescription", SqlDbType.NVarChar).Value = FuncDesc;
            // DispOrd is written exactly as given, and nothing here checks it against the display
            // orders of sibling functions under the same item.
            sqlComm.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = DispOrd;
            return sqlComm;
        }

        // insert new requirements
        public SqlCommand insertNewReq(int FuncID, string ReqDesc, int DispOrd)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // This follows insertNewFunc one level down: the row hangs under FunctionID, and
            // getReqID with the same FuncID and description can fetch the ReqID that the database
            // assigns.
            SqlCommand sqlComm = new SqlCommand("INSERT INTO tblFunctionReqMaster(FunctionID, ReqDescription, DisplayOrder) VALUES(@FunctionID, @ReqDescription, @DisplayOrder)", con);
            sqlComm.Parameters.Add("@FunctionID", SqlDbType.Int).Value = FuncID;
            sqlComm.Parameters.Add("@ReqDescription", SqlDbType.NVarChar).Value = ReqDesc;
            sqlComm.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = DispOrd;
            return sqlComm;
        }

        // insert new failure mode
        public SqlCommand insertNewFM(int ReqID, string FMDesc, int DispOrd, string classification)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // The ReqID parameter is added on the constructor's own line. Classification is stored
            // as free text, and getClassification reads it back for the same ReqID and
            // description.
            SqlCommand sqlComm = new SqlCommand("INSERT INTO tblReqFailureModeMaster(ReqID, FailureModeDescription, DisplayOrder, Classification) VALUES(@ReqID, @FailureModeDescription, @DisplayOrder, @Classification)", con); sqlComm.Parameters.Add("@ReqID", SqlDbType.Int).Value = ReqID;
            sqlComm.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = FMDesc;
            sqlComm.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = DispOrd;
            sqlComm.Parameters.Add("@Classification", SqlDbType.NVarChar).Value = classification;
            return sqlComm;
        }

        //*************************************************************************
        // METHODS USED WHILE ADDING NEW ENTRIES AND UPDATING
        //*************************************************************************
        // getSameItemCnt : gets total number of items with same name for the same FMEA

        public int getSameItemCnt(int FmeaID, string ItemDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // This is a duplicate check before adding an item. COUNT always yields one row, so a
            // name not yet used in the FMEA gives 0. For example, if FMEA 3 holds 'Pump' and
            // 'Valve', 'Pump' gives 1 and 'Motor' gives 0. Whether 'pump' matches 'Pump' depends
            // on the column's collation.
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID + " AND ItemDescription = @ItemDescription", con); sqlComm.Parameters.Add("@ItemDescription", SqlDbType.NVarChar).Value = ItemDesc;
            // Convert.ToInt32 unboxes the single COUNT value; because COUNT never returns an empty
            // result, this never sees null.
            int readcount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readcount;
        }
        /// <summary>
        /// Counts the items in the FMEA whose ProcessStepID equals the given text, which is sent as
        /// an NVarChar parameter exactly as passed.
        /// </summary>
        public int getSameProcessstepCnt(int FmeaID, string processstep)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID + " AND ProcessStepID = @ProcessStepID", con);
            sqlComm.Parameters.Add("@ProcessStepID", SqlDbType.NVarChar).Value = processstep;
            int readcount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readcount;
        }

        //getSameItemCntEdit: gets the total number of items in the entire table with same name and ItemID not equal to the ItemIdentification number(Auto incremented primary key of the tblFMEAItemMaster) of 
        // the selected item ( selected item can be renamed with another name)        
        public int getSameItemCntEdit(int FmeaID, string ItemDesc, int ItemID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Leaving out the edited row's own ItemID lets an unchanged name pass. Renaming item 7
            // from 'Pump' to 'Pump' counts 0, while renaming it to 'Valve' when item 9 in the same
            // FMEA is 'Valve' counts 1. The FmeaID condition limits the count to one FMEA.
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID + " AND ItemDescription = @ItemDescription AND ItemID <> " + ItemID, con);
            sqlComm.Parameters.Add("@ItemDescription", SqlDbType.NVarChar).Value = ItemDesc;
            int readCount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readCount;
        }
        public int getSameprocessstepidCntEdit(int FmeaID, string processStepID, int ItemID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // This is the same self-excluding count for process step IDs: keeping item 7's own
            // step ID counts 0, and taking another item's step ID in the same FMEA counts 1.
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(ItemID) FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID + " AND ProcessStepID = @ProcessStepID AND ItemID <> " + ItemID, con);
            sqlComm.Parameters.Add("@ProcessStepID", SqlDbType.NVarChar).Value = processStepID;
            int readCount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readCount;
        }

        /// <summary>
        /// The rename matches FmeaID and the old description, not ItemID. Every item in that FMEA
        /// carrying the old description is therefore renamed together, and only the duplicate
        /// checks keep that to one row. SqlClient binds parameters by name, so the order of the two
        /// Add calls does not matter.
        /// </summary>
        public SqlCommand updateItemDtls(string NewItemDesc, int FmeaID, string ItemDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("UPDATE tblFMEAItemMaster SET ItemDescription = @ItemDescriptionnew WHERE FmeaID = " + FmeaID + " AND ItemDescription = @ItemDescription", con);
            sqlComm.Parameters.Add("@ItemDescriptionnew", SqlDbType.NVarChar).Value = NewItemDesc;
            sqlComm.Parameters.Add("@ItemDescription", SqlDbType.NVarChar).Value = ItemDesc;
            return sqlComm;
        }
        /// <summary>
        /// Matches the row by its old description and its item ID, so two steps sharing a
        /// description are changed one at a time.
        /// </summary>
        public SqlCommand updateProcessStepDtls(string NewItemDesc, int FmeaID, string ItemDesc, string processstepid, int ItemID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Besides renaming, this overwrites ProcessStepID in the same statement. A caller
            // changing only the description must pass the current step ID, for example from
            // getProcessStepID. If ItemDesc no longer matches the stored description, no row
            // changes and ExecuteNonQuery returns 0.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblFMEAItemMaster SET ItemDescription = @ItemDescriptionnew, ProcessStepID = @ProcessStepID WHERE FmeaID = " + FmeaID + " AND ItemDescription = @ItemDescription AND ItemID = @ItemID", con);
            sqlComm.Parameters.Add("@ItemDescriptionnew", SqlDbType.NVarChar).Value = NewItemDesc;
            sqlComm.Parameters.Add("@ItemDescription", SqlDbType.NVarChar).Value = ItemDesc;
            sqlComm.Parameters.Add("@ProcessStepID", SqlDbType.NVarChar).Value = processstepid;
            sqlComm.Parameters.Add("@ItemID", SqlDbType.Int).Value = ItemID;
            return sqlComm;
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row, or null when nothing matches,
        /// and Convert.ToInt32 turns null into 0. A result of 0 therefore means not found. With
        /// duplicate descriptions, which row comes first is unspecified, since the query has no
        /// ORDER BY.
        /// </summary>
        public int getItemID(int FmeaID, string ItemDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("SELECT ItemID FROM tblFMEAItemMaster WHERE FmeaID = " + FmeaID + " AND ItemDescription = @ItemDescription", con);
            sqlComm.Parameters.Add("@ItemDescription", SqlDbType.NVarChar).Value = ItemDesc;
            int ItemID = Convert.ToInt32(sqlComm.ExecuteScalar());
            return ItemID;
        }

        /// <summary>
        /// This duplicate check is scoped to one item's functions. 'Seal' under item 1 does not
        /// count when checking item 2.
        /// </summary>
        public int getSameFuncCnt(int ItemID, string FuncDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(FunctionID) FROM tblItemFunctionMaster WHERE ItemID = " + ItemID + " AND FunctionDescription = @FunctionDescription", con);
            sqlComm.Parameters.Add("@FunctionDescription", SqlDbType.NVarChar).Value = FuncDesc;
            int readcount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readcount;
        }
        public int getSameFuncCntEdit(int ItemID, string FuncDesc, int FuncID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Leaving out FuncID lets the function being edited keep its own description, as
            // getSameItemCntEdit does for items.
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(FunctionID) FROM tblItemFunctionMaster WHERE ItemID = " + ItemID + " AND FunctionDescription = @FunctionDescription AND FunctionID <> " + FuncID, con);
            sqlComm.Parameters.Add("@FunctionDescription", SqlDbType.NVarChar).Value = FuncDesc;
            int readCount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readCount;
        }
        public SqlCommand updateFuncDtls(string NewFuncDesc, int ItemID, string FuncDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // The rename is keyed on ItemID and the old description, so every function of that
            // item with the old text is renamed and FunctionID plays no part.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblItemFunctionMaster SET FunctionDescription = @FunctionDescriptionnew WHERE ItemID = " + ItemID + " AND FunctionDescription = @FunctionDescription", con);
            sqlComm.Parameters.Add("@FunctionDescriptionnew", SqlDbType.NVarChar).Value = NewFuncDesc;
            sqlComm.Parameters.Add("@FunctionDescription", SqlDbType.NVarChar).Value = FuncDesc;
            return sqlComm;
        }
        public int getFuncID(int ItemID, string FuncDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Same lookup rule as getItemID: 0 when no function of the item has this description,
            // and an unspecified row when several do.
            SqlCommand sqlComm = new SqlCommand("SELECT FunctionID FROM tblItemFunctionMaster WHERE ItemID = " + ItemID + " AND FunctionDescription = @FunctionDescription", con);
            sqlComm.Parameters.Add("@FunctionDescription", SqlDbType.NVarChar).Value = FuncDesc;
            int FunctionID = Convert.ToInt32(sqlComm.ExecuteScalar());
            return FunctionID;
        }

        public int getSameReqCnt(int FuncID, string ReqDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Counts requirements with this description under one function; a requirement with the
            // same text under another function is not counted.
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(ReqID) FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID + " AND ReqDescription = @ReqDescription", con); sqlComm.Parameters.Add("@ReqDescription", SqlDbType.NVarChar).Value = ReqDesc;
            int readcount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readcount;
        }
        public int getSameReqCntEdit(int FuncID, string ReqDesc, int ReqID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Leaving out ReqID lets the requirement being edited keep its own text, while a
            // sibling with that text counts 1.
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(ReqID) FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID + " AND ReqDescription = @ReqDescription AND ReqID <> " + ReqID, con);
            sqlComm.Parameters.Add("@ReqDescription", SqlDbType.NVarChar).Value = ReqDesc;
            int readCount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readCount;
        }
        public SqlCommand updateReqDtls(string NewReqDesc, int FuncID, string ReqDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // The old-description parameter is added before the new one, the reverse of
            // updateFuncDtls. Parameters bind by name, so the order of the Add calls has no
            // effect.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblFunctionReqMaster SET ReqDescription = @ReqDescriptionnew WHERE FunctionID = " + FuncID + " AND ReqDescription = @ReqDescription", con); sqlComm.Parameters.Add("@ReqDescription", SqlDbType.NVarChar).Value = ReqDesc;
            sqlComm.Parameters.Add("@ReqDescriptionnew", SqlDbType.NVarChar).Value = NewReqDesc;
            return sqlComm;
        }
        public int getReqID(int FuncID, string ReqDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Returns 0 when the function has no requirement with this description, because
            // Convert.ToInt32 maps the null scalar to 0.
            SqlCommand sqlComm = new SqlCommand("SELECT ReqID FROM tblFunctionReqMaster WHERE FunctionID = " + FuncID + " AND ReqDescription = @ReqDescription", con); sqlComm.Parameters.Add("@ReqDescription", SqlDbType.NVarChar).Value = ReqDesc;
            int ReqID = Convert.ToInt32(sqlComm.ExecuteScalar());
            return ReqID;
        }

        public int getSameFMCnt(int ReqID, string FMDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Counts failure modes with this description under one requirement only.
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(FailureModeID) FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID + " AND FailureModeDescription = @FailureModeDescription", con);
            sqlComm.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = FMDesc;
            int readcount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readcount;
        }
        public int getSameFMCntEdit(int ReqID, string FMDesc, int FMID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // The self-excluding count for failure modes: the row with FMID is left out, so saving
            // it unchanged counts 0.
            SqlCommand sqlComm = new SqlCommand("SELECT COUNT(FailureModeID) FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID + " AND FailureModeDescription = @FailureModeDescription AND FailureModeID <> " + FMID, con);
            sqlComm.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = FMDesc;
            int readCount = Convert.ToInt32(sqlComm.ExecuteScalar());
            return readCount;
        }
        public SqlCommand updateFMDtls(string NewFMDesc, string NewClassification, int ReqID, string FMDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Here the unprefixed parameter holds the new description and
            // @FailureModeDescriptionold holds the match key, the opposite naming of the other
            // update methods. Classification is overwritten whenever a row matches, so pass
            // getClassification's value to keep it unchanged.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblReqFailureModeMaster SET FailureModeDescription = @FailureModeDescription, Classification = @Classification WHERE ReqID = " + ReqID + " AND FailureModeDescription = @FailureModeDescriptionold", con);
            sqlComm.Parameters.Add("@FailureModeDescriptionold", SqlDbType.NVarChar).Value = FMDesc;
            sqlComm.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = NewFMDesc;
            sqlComm.Parameters.Add("@Classification", SqlDbType.NVarChar).Value = NewClassification;
            return sqlComm;
        }
        public int getFMID(int ReqID, string FMDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("SELECT FailureModeID FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID + " AND FailureModeDescription = @FailureModeDescription", con); sqlComm.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = FMDesc;
            // Same 0-for-no-match rule as getItemID, applied to failure modes under one
            // requirement.
            int FMID = Convert.ToInt32(sqlComm.ExecuteScalar());
            return FMID;
        }
        public string getClassification(int ReqID, string FMDesc)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("SELECT Classification FROM tblReqFailureModeMaster WHERE ReqID = " + ReqID + " AND FailureModeDescription = @FailureModeDescription", con);
            sqlComm.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = FMDesc;
            // Unlike the int lookups, no Convert absorbs a missing row. ExecuteScalar returns
            // null, so ToString throws NullReferenceException. A matched row whose Classification
            // is NULL comes back as DBNull, whose ToString is the empty string.
            string Classification = sqlComm.ExecuteScalar().ToString();
            return Classification;
        }

        // deleting item
        public SqlCommand deleteItem(int ItemID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // The int ID is joined into the SQL text as digits. ExecuteNonQuery's return value
            // tells the caller how many rows the ID removed, 0 when it did not exist.
            SqlCommand sqlComm = new SqlCommand("DELETE FROM tblFMEAItemMaster WHERE ItemID = " + ItemID, con);
            return sqlComm;
        }
        // deleting function
        public SqlCommand deleteFunction(int FuncID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("DELETE FROM tblItemFunctionMaster WHERE FunctionID = " + FuncID, con);
            return sqlComm;
        }
        // deleting requirement
        public SqlCommand deleteRequirement(int ReqID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("DELETE FROM tblFunctionReqMaster WHERE ReqID = " + ReqID, con);
            return sqlComm;
        }
        // deleting failure mode
        public SqlCommand deleteFailureMode(int FMID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Effects, causes and actions carry FailureModeID, as the reorder methods show, but
            // this statement names tblReqFailureModeMaster alone.
            SqlCommand sqlComm = new SqlCommand("DELETE FROM tblReqFailureModeMaster WHERE FailureModeID = " + FMID, con);
            return sqlComm;
        }

        // METHODS USED WHILE UPDATING ITEM, FUNCTION....
        public string getItemDesc(int ItemID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("SELECT ItemDescription FROM tblFMEAItemMaster WHERE ItemID = " + ItemID, con);
            // The lookup is by ItemID. As in getClassification, an unknown ID makes ToString
            // throw, and a NULL description becomes the empty string.
            string ItemDesc = sqlComm.ExecuteScalar().ToString();
            return ItemDesc;
        }
        public string getProcessStepID(int ItemID)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("SELECT ProcessStepID FROM tblFMEAItemMaster WHERE ItemID = " + ItemID, con);
            // A NULL step ID comes back as the empty string, and updateProcessStepDtls would write
            // that value back if it were passed on unchanged.
            string ItemDesc = sqlComm.ExecuteScalar().ToString();
            return ItemDesc;
        }

        //******************* METHODS USED FOR REORDERING THE ENTRIES *****************************************************

        // each entry can be reordered by performing updation with the new display order
        public SqlCommand updateItemDisplayOrder(int FMEAId, string ItemDesc, int displayOrder)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Each call sets one value. Swapping the items at positions 2 and 3 takes two
            // commands: one gives the first item 3 and the other gives the second item 2. Rows are
            // found by FMEA and description, so items sharing a description all receive the value.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblFMEAItemMaster SET DisplayOrder = " + displayOrder + " WHERE FmeaID = " + FMEAId + " AND ItemDescription = @ItemDescription", con); sqlComm.Parameters.Add("@ItemDescription", SqlDbType.NVarChar).Value = ItemDesc;
            return sqlComm;
        }
        public SqlCommand updateProcessDisplayOrder(int FMEAId, string procstepid, int displayOrder)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Process steps are found by ProcessStepID instead of description, so two steps with
            // the same description can still get different positions as long as their step IDs
            // differ.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblFMEAItemMaster SET DisplayOrder = " + displayOrder + " WHERE FmeaID = " + FMEAId + " AND ProcessStepID = @ProcessStepID", con); sqlComm.Parameters.Add("@ProcessStepID", SqlDbType.NVarChar).Value = procstepid;
            return sqlComm;
        }

        public SqlCommand updateFunctionDisplayOrder(int ItemId, string FuncDesc, int displayOrder)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // The function is found by its item and description, so this relies on descriptions
            // being unique under one item.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblItemFunctionMaster SET DisplayOrder = " + displayOrder + " WHERE ItemID = " + ItemId + " AND FunctionDescription = @FunctionDescription", con);
            sqlComm.Parameters.Add("@FunctionDescription", SqlDbType.NVarChar).Value = FuncDesc;
            return sqlComm;
        }
        public SqlCommand updateReqDisplayOrder(int FuncId, string ReqDesc, int displayOrder)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            SqlCommand sqlComm = new SqlCommand("UPDATE tblFunctionReqMaster SET DisplayOrder = " + displayOrder + " WHERE FunctionID = " + FuncId + " AND ReqDescription = @ReqDescription", con);
            sqlComm.Parameters.Add("@ReqDescription", SqlDbType.NVarChar).Value = ReqDesc;
            return sqlComm;
        }
        public SqlCommand updateFMDisplatOrder(int ReqId, string FMDesc, int displayOrder)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Failure modes are reordered within one requirement, found by ReqID and description.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblReqFailureModeMaster SET DisplayOrder = " + displayOrder + " WHERE ReqID = " + ReqId + " AND FailureModeDescription = @FailureModeDescription", con);
            sqlComm.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = FMDesc;
            return sqlComm;
        }
        public SqlCommand updateeffectDisplayOrder(int FMID, string effectdesc, int displayorder)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            // Unlike the level methods above, every value here is a parameter, including the int
            // keys, so the SQL text is the same on every call.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblFailureModeEffect SET DisplayOrder = @DisplayOrder WHERE FailureModeID = @FailureModeID AND EffectDescription = @EffectDescription", con);
            sqlComm.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = displayorder;
            sqlComm.Parameters.Add("@FailureModeID", SqlDbType.Int).Value = FMID;
            sqlComm.Parameters.Add("@EffectDescription", SqlDbType.NVarChar).Value = effectdesc;

            return sqlComm;
        }
        public SqlCommand updatecauseDisplayOrder(int FMID, string causedesc, int displayorder)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            // A cause is found by FailureModeID and description, so the same cause text under
            // another failure mode keeps its position.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblFailureModeCause SET DisplayOrder = @DisplayOrder WHERE FailureModeID = @FailureModeID AND CauseDescription = @CauseDescription", con);
            sqlComm.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = displayorder;
            sqlComm.Parameters.Add("@FailureModeID", SqlDbType.Int).Value = FMID;
            sqlComm.Parameters.Add("@CauseDescription", SqlDbType.NVarChar).Value = causedesc;

            return sqlComm;
        }

        public SqlCommand updateactionDisplayOrder(int causeid, int FMID, string reccactiondesc, int displayorder)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            // An action is matched on FailureModeID, CauseID and its text together, so an
            // identical action under a different cause or failure mode is left alone.
            SqlCommand sqlComm = new SqlCommand("UPDATE tblCauseAction SET DisplayOrder = @DisplayOrder WHERE FailureModeID = @FailureModeID AND CauseID = @CauseID AND ReccActionDescription = @ReccActionDescription", con);
            sqlComm.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = displayorder;
            sqlComm.Parameters.Add("@FailureModeID", SqlDbType.Int).Value = FMID;
            sqlComm.Parameters.Add("@CauseID", SqlDbType.Int).Value = causeid;
            sqlComm.Parameters.Add("@ReccActionDescription", SqlDbType.NVarChar).Value = reccactiondesc;

            return sqlComm;
        }
        //*************************************************************************
        // METHODS USED WHILE SEARCHING
        //*************************************************************************
        // method returns itemID

        public SqlDataReader searchItem(int FmeaID, string searchstr)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // LIKE treats % and _ in searchstr as wildcards and adds none of its own. 'pump'
            // matches only a description equal to it, subject to collation, while '%pump%' finds
            // it anywhere. The reader stays in readDtls and occupies con until it is closed;
            // without multiple active result sets, another command on con fails in the meantime.
            SqlCommand sqlComm = new SqlCommand("SELECT DISTINCT ItemID FROM tblFMEAItemMaster WHERE ItemDescription LIKE @ItemDescription AND FmeaID = " + FmeaID, con);
            sqlComm.Parameters.Add("@ItemDescription", SqlDbType.NVarChar).Value = searchstr;
            readDtls = sqlComm.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader searchFuncID(string searchstr)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }// for search purpose - we take the Function ID of those functions whose description matches the search. dont care for the item ID
            // Results span every FMEA, so narrowing them to one FMEA is left to the caller;
            // searchFunction does that narrowing in SQL.
            SqlCommand sqlComm = new SqlCommand("SELECT DISTINCT FunctionID FROM tblItemFunctionMaster WHERE FunctionDescription LIKE @FunctionDescription", con); sqlComm.Parameters.Add("@FunctionDescription", SqlDbType.NVarChar).Value = searchstr;
            readDtls = sqlComm.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader searchFunction(int FmeaID, string searchstr)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // The comma join with the ItemID equality acts as an inner join. DISTINCT collapses an
            // item with several matching functions into one ItemID, so the reader yields item IDs,
            // not function IDs.
            SqlCommand sqlComm = new SqlCommand("SELECT DISTINCT tblFMEAItemMaster.ItemID FROM tblFMEAItemMaster, tblItemFunctionMaster WHERE FunctionDescription LIKE @FunctionDescription AND FmeaID = " + FmeaID + " AND tblFMEAItemMaster.ItemID = tblItemFunctionMaster.ItemID", con); sqlComm.Parameters.Add("@FunctionDescription", SqlDbType.NVarChar).Value = searchstr;
            readDtls = sqlComm.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader searchReqID(string searchstr)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Like searchFuncID, this is not limited to an FMEA, and it yields requirement IDs.
            SqlCommand sqlComm = new SqlCommand("SELECT DISTINCT ReqID FROM tblFunctionReqMaster WHERE ReqDescription LIKE @ReqDescription", con); sqlComm.Parameters.Add("@ReqDescription", SqlDbType.NVarChar).Value = searchstr;
            readDtls = sqlComm.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader searchRequirement(int FmeaID, string searchstr)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // The query walks from requirement to function to item and returns the ItemIDs in this
            // FMEA that contain a matching requirement. An item matched through several
            // requirements still appears once.
            SqlCommand sqlComm = new SqlCommand("SELECT DISTINCT tblFMEAItemMaster.ItemID FROM tblFMEAItemMaster, tblItemFunctionMaster, tblFunctionReqMaster WHERE ReqDescription LIKE @ReqDescription AND FmeaID = " + FmeaID + " AND tblFMEAItemMaster.ItemID = tblItemFunctionMaster.ItemID AND tblItemFunctionMaster.FunctionID = tblFunctionReqMaster.FunctionID",
            con);
            sqlComm.Parameters.Add("@ReqDescription", SqlDbType.NVarChar).Value = searchstr;
            readDtls = sqlComm.ExecuteReader();
            return readDtls;
        }

        public SqlDataReader searchFMID(string searchstr)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Returns failure-mode IDs from every FMEA whose description matches the pattern.
            SqlCommand sqlComm = new SqlCommand("SELECT DISTINCT FailureModeID FROM tblReqFailureModeMaster WHERE FailureModeDescription LIKE @FailureModeDescription", con);
            sqlComm.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = searchstr;
            readDtls = sqlComm.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader searchFailureMode(int FmeaID, string searchstr)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            // The four-table chain runs from failure mode up to item. Every link is an equality,
            // so a failure mode whose chain to an item of this FMEA breaks at any level is
            // dropped.
            SqlCommand sqlComm = new SqlCommand("SELECT DISTINCT tblFMEAItemMaster.ItemID FROM tblFMEAItemMaster, tblItemFunctionMaster, tblFunctionReqMaster, tblReqFailureModeMaster WHERE FailureModeDescription LIKE @FailureModeDescription AND FmeaID = " + FmeaID + " AND tblFMEAItemMaster.ItemID = tblItemFunctionMaster.ItemID AND tblItemFunctionMaster.FunctionID = tblFunctionReqMaster.FunctionID AND tblFunctionReqMaster.ReqID = tblReqFailureModeMaster.ReqID",
            con); sqlComm.Parameters.Add("@FailureModeDescription", SqlDbType.NVarChar).Value = searchstr;
            readDtls = sqlComm.ExecuteReader();
            return readDtls;
        }
        public SqlDataReader searchCauseID(string searchstr)
        {
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }
            // Reads tblFailureModeCause, which sits under failure modes, and returns CauseIDs from
            // all FMEAs, because the query has no FMEA condition.
            SqlCommand sqlComm = new SqlCommand("SELECT DISTINCT CauseID FROM tblFailureModeCause WHERE CauseDescription LIKE @CauseDescription", con);
            sqlComm.Parameters.Add("@CauseDescription", SqlDbType.NVarChar).Value = searchstr;
            readDtls = sqlComm.ExecuteReader();
            return readDtls;
       }
    }
}

/*
 * Renumbers the display order of every item, function, requirement and failure mode, but only when
 * at least one of those four tables has a row whose display order is zero. It first runs four
 * zero-checks, then reads every FMEA record and walks nested readers down the chain FMEA, item,
 * function, requirement, failure mode. Under each parent it writes sequence numbers starting at 1.
 * The Iscloud argument picks which AccessDB constructor builds the connection.
 */
using System;
using AccessModule;
using System.Windows.Forms;
using FMEAWindows;
using System.Data.Common;
using System.Data.OleDb;
using System.Management;
using Microsoft.Office.Interop.Excel;

namespace FMEAWindows
{
    class Class_DisplayOrderAdd
    {

        AccessDB con;

        /// <summary>
        /// Static, so every call to Change_DisplayOrder overwrites it for all instances.
        /// </summary>
        public static bool IscloudLogin = false;


        public void Change_DisplayOrder(bool Iscloud)
        {
            IscloudLogin = Iscloud;
            // The flag picks between the default AccessDB constructor and the one that takes the
            // cloud flag.
            if (IscloudLogin == false)
            {
                con = new AccessDB();
            }
            else if(IscloudLogin == true)
            {
                con = new AccessDB(IscloudLogin);
            }

            int fmeaID = 0, itemId = 0, funcId = 0, reqId = 0, fmId = 0, dis_seq_num_Fm = 0, dis_seq_num_req = 0, dis_seq_num_func = 0, dis_seq_num_item = 0;
            bool IsDisplayOrderValueZeroPresent = false;

            OleDbDataReader readItem=con.readItemHavingDisplayOrder_0(); // checks is there any items present whose displayorder value is Zero

            OleDbDataReader readFunc=con.readFunctionHavingDisplayOrder_0(); //// checks is there any Function present whose displayorder value is Zero

            OleDbDataReader readReq=con.readRequirmentHavingDisplayOrder_0(); //// checks is there any Requirment present whose displayorder value is Zero

            OleDbDataReader readFM=con.readFailureModeHavingDisplayOrder_0(); //// checks is there any FailureMode present whose displayorder value is Zero

            
            // The || short-circuits: once one reader returns a row, the remaining readers are not
            // read, which is enough to decide. All four are closed below either way.
            if(readItem.Read() || readFunc.Read() || readReq.Read() || readFM.Read())
            {
                IsDisplayOrderValueZeroPresent = true;
            }

            readFM.Close();
            readFunc.Close();
            readItem.Close();
            readReq.Close();

            con.CloseConnection();

            // If no zero display order is found, nothing is renumbered and existing orders stay as
            // they are.
            if (IsDisplayOrderValueZeroPresent == true) // Update only when the database has displayOrderValue as ZERO
            {

                OleDbDataReader fmearead = con.readAllFMEA();
                while (fmearead.Read()) //fmeaRead
                {

                    fmeaID = Convert.ToInt32(fmearead["FmeaID"]);

                    // The item counter resets for each FMEA, so items are numbered within their
                    // FMEA. Three items get 1, 2, 3, and the next FMEA's first item gets 1 again.
                    dis_seq_num_item = 0;
                    OleDbDataReader itemRead = con.readItemDetails(fmeaID); //itemRead
                    while (itemRead.Read())
                    {

                        itemId = Convert.ToInt32(itemRead["ItemID"]);
                        dis_seq_num_item = dis_seq_num_item + 1;

                        con.update_DisplayOrder_Item(fmeaID, itemId, dis_seq_num_item);


                        //functions per itemid

                        OleDbDataReader funcRead = con.readFuncDetails(itemId);
                        // Reset per item, so functions are numbered within their own item only.
                        dis_seq_num_func = 0;
                        while (funcRead.Read()) //funcRead
                        {
                            funcId = Convert.ToInt32(funcRead["FunctionID"]);
                            dis_seq_num_func = dis_seq_num_func + 1;

                            con.update_DisplayOrder_Function(itemId, funcId, dis_seq_num_func); // run update query


                            OleDbDataReader reqRead = con.readReqDetails(funcId); //reqRead
                            // Reset per function, so requirements restart at 1 under each
                            // function.
                            dis_seq_num_req = 0;
                            while (reqRead.Read()) // loop0
                            {

                                reqId = Convert.ToInt32(reqRead["ReqID"]);
                                dis_seq_num_req = dis_seq_num_req + 1;

                                con.update_DisplayOrder_Requirment(funcId, reqId, dis_seq_num_req);// run update query


                                OleDbDataReader FMRead = con.readFMDetails(reqId);
                                // Reset per requirement, so failure modes restart at 1 under each
                                // requirement.
                                dis_seq_num_Fm = 0;

                                while (FMRead.Read()) // loop1
                                {
                                    fmId = Convert.ToInt32(FMRead["FailureModeID"]);
                                    dis_seq_num_Fm = dis_seq_num_Fm + 1;


                                    con.update_DisplayOrder_FM(reqId, fmId, dis_seq_num_Fm);// run update query


                                } // loop1
                                // Each child reader is closed after its loop, before the parent
                                // reader moves to its next row.
                                FMRead.Close();
                            }//loop 0

                            reqRead.Close();
                        }


                        funcRead.Close();
                    }//loop 00

                    itemRead.Close();
                }//---fmeaRead

                fmearead.Close();
                // Closed only after every nested reader and the outer FMEA reader are done.
                con.CloseConnection();

            }



        }


    }//main class


}//name space 

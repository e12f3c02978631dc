#region ================== Namespaces
//==========================================================
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
//==========================================================
#endregion
namespace Ekonomi
{
    public partial class PrintLabel : Form
    {
        #region ----- PrintLabelClass ------------------------
        //=====================================================================================================
        #region METHODS
        //=====================================================================================================
        #region ===== OLD_UpdateLastBills =====
        private bool OLD_UpdateLastBills()
        {
            bool returnOk = true;

            // The connection from ConnectToDatabase is shared by every step below. Each step opens
            // it itself and closes it in its finally block, so the next step's Open always finds
            // it closed, including on the early returns from inside a try.
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            #region ----- Check number of rows that will be affected -----
            // The count query uses the same FROM and WHERE as the selection in the next step, so
            // its result sizes the billID array that the selection fills.
            int countRows = 0;
            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = cn;
                cmd2.CommandType = CommandType.Text;
                string cmdText2 = "";
                cmdText2 = ""
                        + "SELECT COUNT (Bill.BillID) AS 'COUNT'"
                        + " FROM Bill, OrderAgreement, AgreementPost"
                        + " WHERE Bill.Active = 'True' AND Bill.Billed = 'False'"
                        + " AND Bill.BillID = AgreementPost.BillID"
                        + " AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID"
                        + " AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The command text holds no {0} placeholder, so Format returns it unchanged and
                // this.Name is not inserted anywhere.
                cmd2.CommandText = string.Format(cmdText2, this.Name);

                cn.Open();
                SqlDataReader reader = cmd2.ExecuteReader();

                // A COUNT query yields exactly one row even when nothing matches, so this branch
                // runs and countRows becomes 0 in that case.
                if (reader.HasRows)
                {
                    reader.Read();
                    countRows = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlex)
            {
                // Only SqlException is caught. SqlExceptionError reports it and the method gives
                // up at once with false, leaving the later steps undone.
                SqlExceptionError(sqlex);
                returnOk = false;
                return returnOk;
            }
            finally
            {
                cn.Close();
            }
            #endregion
            
            #region ----- Get Bills -----
            // Check if any rows will be affected
            if (countRows == 0)
            {
                // False therefore means either that no candidate bill exists or that a database
                // error occurred; callers cannot tell the two apart from the result.
                return false;
            }

            // An empty string is the marker for a bill that must be skipped. The later steps blank
            // entries instead of removing them and test each one with IsNullOrEmpty.
            string[] billID = new string[countRows];
            for (int b = 0; b < billID.Length; b++)
            {
                billID[b] = "";
            }

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = ""
                        + "SELECT Bill.BillID"
                        + " FROM Bill, OrderAgreement, AgreementPost"
                        + " WHERE Bill.Active = 'True' AND Bill.Billed = 'False'"
                        + " AND Bill.BillID = AgreementPost.BillID"
                        + " AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID"
                        + " AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                cmd.CommandText = string.Format(cmdText, this.Name);

                cn.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                // countRows is reused as the write index. For three returned rows it takes the
                // values 0, 1 and 2, filling billID[0] to billID[2].
                countRows = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // IDs are kept as strings and passed back later as @BillID parameter
                        // values.
                        billID[countRows] = reader["BillID"].ToString();
                        countRows++;
                    }
                }

            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                returnOk = false;
                return returnOk;
            }
            finally
            {
                cn.Close();
            }
            #endregion

            #region ----- Check if bills are correct -----
            // BillID wrongly selected by code, should not be updated
            for (int b = 0; b < billID.Length; b++)
            {
                try
                {
                    SqlCommand cmd3 = new SqlCommand();
                    cmd3.Connection = cn;
                    cmd3.CommandType = CommandType.Text;
                    string cmdText3 = "";
                    // A bill can be linked through several AgreementPost rows to several
                    // agreements. The selection above accepts it if any one linked agreement is
                    // cancelled or not renewing. This query catches bills that are also linked to
                    // an agreement still running and renewing. Unlike the selection, it does not
                    // filter on Bill.Active or AgreementPost.Active.
                    cmdText3 = ""
                            + "SELECT OrderAgreement.OrderAgreementID"
                            + " FROM Bill, OrderAgreement, AgreementPost"
                            + " WHERE Bill.BillID = @BillID"
                            + " AND Bill.BillID = AgreementPost.BillID"
                            + " AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID"
                            + " AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    cmd3.CommandText = string.Format(cmdText3, this.Name);
                    cmd3.Parameters.AddWithValue("@BillID", billID[b]);


                    cn.Open();
                    SqlDataReader reader2 = cmd3.ExecuteReader();

                    // Any row returned here means the bill has an active, renewing agreement that is neither
                    // cancelled nor terminated; the entry is then blanked so the later steps skip
                    // it. The value read into testUpdate is never used.
                    if (reader2.HasRows)
                    {
                        while (reader2.Read())
                        {
                            string testUpdate = reader2["OrderAgreementID"].ToString();
                            billID[b] = "";
                        }
                    }
                }
                catch (SqlException sqlex)
                {
                    SqlExceptionError(sqlex);
                    returnOk = false;
                    return returnOk;
                }
                finally
                {
                    cn.Close();
                }
            }
            #endregion

            #region ----- Check if last bill -----
            // Both values are overwritten from each agreement row before any comparison, so the
            // initial Now values never take part in a test.
            DateTime myStartDate = DateTime.Now;
            DateTime myStopDate = DateTime.Now;


            // Set from each remaining bill's own Bill row before the agreement query reads it; a
            // bill without a Bill row ends the method before the value is used.
            string customerID = "";
            for (int c = 0; c < billID.Length; c++)
            {
                if (!string.IsNullOrEmpty(billID[c]))
                {
                    try
                    {
                        SqlCommand cmd4 = new SqlCommand();
                        cmd4.Connection = cn;
                        cmd4.CommandType = CommandType.Text;
                        string cmdText4 = "";
                        cmdText4 = ""
                                + "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                        cmd4.CommandText = string.Format(cmdText4, this.Name);
                        cmd4.Parameters.AddWithValue("@BillID", billID[c]);
                        cn.Open();
                        SqlDataReader reader4 = cmd4.ExecuteReader();
                        if (reader4.HasRows)
                        {
                            reader4.Read();
                            customerID = reader4["CustomerID"].ToString();
                        }
                        else
                        {
                            // No Bill row has been updated yet at this point, so returning false
                            // here leaves the database unchanged.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        returnOk = false;
                        return returnOk;
                    }
                    finally
                    {
                        cn.Close();
                    }
                     
                    try
                    {
                        SqlCommand cmd5 = new SqlCommand();
                        cmd5.Connection = cn;
                        cmd5.CommandType = CommandType.Text;
                        string cmdText5 = "";
                        cmdText5 = ""
                                + "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        cmd5.CommandText = string.Format(cmdText5, this.Name);
                        cmd5.Parameters.AddWithValue("@CustomerID", customerID);

                        cn.Open();
                        SqlDataReader reader5 = cmd5.ExecuteReader();
                        if (reader5.HasRows)
                        {
                            while (reader5.Read())
                            {
                                myStartDate = Convert.ToDateTime(reader5["StartDate"].ToString());
                                // The stop date is StartDate plus Length months; Length 12 puts it
                                // one year after the start. AddMonths clamps the day, so a start
                                // on the 31st plus one month lands on the 30th in a 30-day month.
                                // A Length that is not numeric or exceeds the Int16 range throws a
                                // FormatException or OverflowException, which the catch does not
                                // handle.
                                myStopDate = myStartDate.AddMonths(Convert.ToInt16(reader5["Length"].ToString()));
                                // Bill.BillDate can not be later than the OrderAgreement.StopDate
                                if (Convert.ToDateTime(reader5["BillDate"].ToString()) < myStopDate || Convert.ToBoolean(reader5["KeepBilling"].ToString()) == true)
                                {
                                    billID[c] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        returnOk = false;
                        return returnOk;
                    }
                    finally
                    {
                        cn.Close();
                    }

                }
            }
            #endregion

            #region ----- Update selected Bills -----
            
            // Taken once, so every bill marked in this run gets the same DateModified.
            DateTime myDT = DateTime.Now;
            // Update selected Bills
            for (int b = 0; b < billID.Length; b++)
            {
                if (!string.IsNullOrEmpty(billID[b]))
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = cn;
                        cmd.CommandType = CommandType.Text;
                        string cmdText = "";
                        cmdText = ""
                                + "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified"
                                + " WHERE BillID = @BillID";
                        cmd.CommandText = string.Format(cmdText, this.Name);
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDT));
                        // A null UserName is stored as an empty string rather than as a null
                        // parameter value.
                        cmd.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@BillID", billID[b]);

                        cn.Open();
                        // cmdResult is not checked, so an ID matching no row is treated the same
                        // as a successful update.
                        int cmdResult = cmd.ExecuteNonQuery();

                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        returnOk = false;
                        return returnOk;
                    }
                    finally
                    {
                        cn.Close();
                    }
                    // The log entry is written after the connection is closed and only when the
                    // UPDATE did not throw.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billID[b]);
                }
            } 
            #endregion
            // True only says that candidates existed and no database error occurred. Every entry
            // may have been blanked by the checks, in which case nothing was updated.
            return true;
        } 
        #endregion
        //=====================================================================================================
        #region ===== NewUpdateLastBills =====
        private bool NewUpdateLastBills()
        {
            SqlConnection cn = new SqlConnection();
            // Same connection handling as above: each step opens the connection and closes it in
            // its own finally block.
            cn = ConnectToDatabase(databaseConnection2);

            #region ----- CheckRows -----
            int countRows = 0;
            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = cn;
                cmd2.CommandType = CommandType.Text;
                string cmdText2 = "";
                // Candidates now come from Bill alone: active, not billed, not terminated and not
                // Collect. With no join, the count equals the number of rows the selection below
                // returns.
                cmdText2 = ""
                        + "SELECT COUNT (Bill.BillID) AS 'COUNT'"
                        + " FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False'"
                        + " AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                cmd2.CommandText = string.Format(cmdText2, this.Name);

                cn.Open();
                SqlDataReader reader = cmd2.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    countRows = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                // Unlike the method above, this one returns false straight from the catch without
                // a separate status variable.
                return false;
            }
            finally
            {
                cn.Close();
            }
            #endregion

            #region ----- Get Bills -----
            // Check if any rows will be affected
            if (countRows == 0)
            {
                return false;
            }

            string[] billID = new string[countRows];
            for (int b = 0; b < billID.Length; b++)
            {
                billID[b] = "";
            }

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = ""
                        + "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False'"
                        + " AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                cmd.CommandText = string.Format(cmdText, this.Name);

                cn.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                // Reset to serve as the write index into billID, exactly as in the selection step
                // above.
                countRows = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        billID[countRows] = reader["BillID"].ToString();
                        countRows++;
                    }
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                cn.Close();
            }
            #endregion
            
            #region ----- Check if bills are correct -----
            // BillID wrongly selected by code, should not be updated
            for (int b = 0; b < billID.Length; b++)
            {
                try
                {
                    SqlCommand cmd3 = new SqlCommand();
                    cmd3.Connection = cn;
                    cmd3.CommandType = CommandType.Text;
                    string cmdText3 = "";
                    // Bills are tied to agreements through Bill.CustomerID instead of
                    // AgreementPost. Any active, uncancelled, non-terminated agreement of the
                    // bill's customer blanks the bill, whether or not it renews. Only bills whose
                    // customer's remaining active agreements are all cancelled or terminated
                    // survive this step.
                    cmdText3 = ""
                            + "SELECT OrderAgreement.OrderAgreementID"
                            + " FROM Bill, OrderAgreement"
                            + " WHERE Bill.BillID = @BillID"
                            + " AND Bill.CustomerID = OrderAgreement.CustomerID"
                            + " AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    cmd3.CommandText = string.Format(cmdText3, this.Name);
                    cmd3.Parameters.AddWithValue("@BillID", billID[b]);


                    cn.Open();
                    SqlDataReader reader2 = cmd3.ExecuteReader();

                    if (reader2.HasRows)
                    {
                        // Every returned row writes the same blank, so the first row already
                        // decides the outcome.
                        while (reader2.Read())
                        {
                            string testUpdate = reader2["OrderAgreementID"].ToString();
                            billID[b] = "";
                        }
                    }
                }
                catch (SqlException sqlex)
                {
                    SqlExceptionError(sqlex);
                    return false;
                }
                finally
                {
                    cn.Close();
                }
            }
            #endregion

            #region ----- Check if last bill -----
            DateTime myStartDate = DateTime.Now;
            DateTime myStopDate = DateTime.Now;
            // Overwritten per agreement row together with the two dates above before any
            // comparison uses it.
            DateTime myCancelStopDate = DateTime.Now;

            for (int c = 0; c < billID.Length; c++)
            {
                if (!string.IsNullOrEmpty(billID[c]))
                {
                    try
                    {
                        SqlCommand cmd5 = new SqlCommand();
                        cmd5.Connection = cn;
                        cmd5.CommandType = CommandType.Text;
                        string cmdText5 = "";
                        // One joined query replaces the separate CustomerID lookup of the method
                        // above. There is no Canceled filter, so after the previous step the rows
                        // returned are the customer's cancelled, active, non-terminated
                        // agreements.
                        cmdText5 = ""
                                + "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        cmd5.CommandText = string.Format(cmdText5, this.Name);
                        cmd5.Parameters.AddWithValue("@BillID", billID[c]);

                        cn.Open();
                        SqlDataReader reader5 = cmd5.ExecuteReader();
                        if (reader5.HasRows)
                        {
                            // Once the bill has been blanked, the loop stops reading, and any
                            // remaining agreement rows for it are ignored.
                            while (reader5.Read() && billID[c] != "")
                            {
                                myStartDate = Convert.ToDateTime(reader5["StartDate"].ToString());
                                myStopDate = myStartDate.AddMonths(Convert.ToInt16(reader5["Length"].ToString()));
                                
                                // The cancellation takes effect CancelTime months after
                                // CancelDate. A DBNull CancelDate reads as an empty string, which
                                // Convert.ToDateTime rejects with a FormatException that is not
                                // handled here.
                                myCancelStopDate = Convert.ToDateTime(reader5["CancelDate"].ToString());
                                myCancelStopDate = myCancelStopDate.AddMonths(Convert.ToInt16(reader5["CancelTime"].ToString()));

                                // Bill.BillDate can not be later than the OrderAgreement.StopDate
                                if (Convert.ToDateTime(reader5["BillDate"].ToString()) < myStopDate)
                                {
                                    billID[c] = "";
                                }
                                // Bill.BillDate can not be later than or the same as the OrderAgreement.StopDate, but Cancel date has to be set before the start on the renewed period
                                if (Convert.ToDateTime(reader5["BillDate"].ToString()) >= myStopDate && myCancelStopDate > Convert.ToDateTime(reader5["BillDate"].ToString()))
                                {
                                    billID[c] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        return false;
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
            #endregion

            #region ----- Update selected Bills -----

            DateTime myDT = DateTime.Now;

            // Holds only the affected-row count of the most recent UPDATE; each iteration
            // overwrites it.
            int noUpdate = 0;

            // Dont't update billids that werw wrongly selected
            for (int b = 0; b < billID.Length; b++)
            {
                if (!string.IsNullOrEmpty(billID[b]))
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = cn;
                        cmd.CommandType = CommandType.Text;
                        string cmdText = "";
                        cmdText = ""
                                + "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified"
                                + " WHERE BillID = @BillID AND LastBill = 'False'";
                        cmd.CommandText = string.Format(cmdText, this.Name);
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDT));
                        cmd.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@BillID", billID[b]);

                        cn.Open();
                        noUpdate = cmd.ExecuteNonQuery();

                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        return false;
                    }
                    finally
                    {
                        cn.Close();
                    }
                    // Written for every non-blank bill, including those whose UPDATE affected zero
                    // rows because LastBill was already true.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billID[b]);
                }
            }

            

            #endregion
            return true;
        } 
        #endregion
        #region ===== Update Bill =====
        /// <summary>
        /// type is passed to GetBillAmountArray and also used as the index into its result. The
        /// returned array must therefore have an element at that position, otherwise an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
        #endregion
        //=====================================================================================================
        #endregion //----- End Methods
        //=====================================================================================================

        #endregion //----- End PrintLabelClass --------------------
        //=====================================================================================================
    }
}

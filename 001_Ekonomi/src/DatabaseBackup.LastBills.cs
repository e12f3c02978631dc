/*
 * Flags unbilled invoices as last bills on the form's second database connection, in two variants:
 * OLD_UpdateLastBills selects candidates through their agreement posts, and NewUpdateLastBills
 * selects them from the Bill table alone. Both count the candidates, fill a string array with
 * their IDs, blank out the entries that later checks exclude, then set LastBill on each ID still
 * present and log one update per ID. One SqlConnection is shared by every query and is opened and
 * closed around each one. Any SqlException is passed to SqlExceptionError and ends the run with
 * false. GetBillAmount picks one entry from the amounts GetBillAmountArray returns.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DatabaseBackup : Form
    {

        /// <summary>
        /// Returns false when no candidates exist, when a bill has no customer row, or on the first
        /// SqlException; otherwise true. An error part way through leaves the bills already updated
        /// as they are.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            #region Variables

            Boolean returnValue = true;

            SqlConnection SqlConn = new SqlConnection();
            // The connection from ConnectToDatabase replaces the empty one and is reused for every
            // query. Each block closes it in finally so the next Open does not throw on a
            // connection that is already open.
            SqlConn = ConnectToDatabase(databaseConnection2);
            SqlCommand SqlCmd;

            SqlCommand SqlCmd2;
            SqlDataReader SqlReader;
            SqlDataReader SqlReader2;

            Int32 i2 = 0;

            Int32 i;

            DateTime tempDate = new DateTime();
            DateTime currentBillDate = new DateTime();

            string tempQuery;
            string tempID;

            string[] billIDs;

            #endregion

            #region Count Bills To Update

            try
            {
                SqlCmd2 = new SqlCommand();
                SqlCmd2.Connection = SqlConn;
                SqlCmd2.CommandType = CommandType.Text;
                tempQuery = "";
                // Counts unbilled active bills whose active agreement post leads to an active,
                // non-terminated agreement that is canceled or not renewing, and that is not set
                // to keep billing. The list query below must keep the same conditions, because
                // this count sizes the ID array.
                tempQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                          "FROM Bill, OrderAgreement, AgreementPost "+
                          "WHERE Bill.Active = 'True' "+
                          "AND Bill.Billed = 'False' "+
                          "AND Bill.BillID = AgreementPost.BillID "+
                          "AND AgreementPost.Active = 'True' "+
                          "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "+
                          "AND OrderAgreement.Active = 'True' "+
                          "AND OrderAgreement.Terminated = 'False' "+
                          "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                          "AND OrderAgreement.KeepBilling = 'False'";

                SqlCmd2.CommandText = String.Format(tempQuery, this.Name);
                SqlConn.Open();

                SqlReader2 = SqlCmd2.ExecuteReader();
                if (SqlReader2.HasRows)
                {
                    SqlReader2.Read();
                    // COUNT always returns one row, so HasRows is true. The value goes through its
                    // string form before conversion.
                    i2 = Convert.ToInt32(SqlReader2["COUNT"].ToString());
                }
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                return returnValue = false;
            }
            finally
            {
                SqlConn.Close();
            }
            #endregion

            // With no candidates the method stops before allocating the array, so false here means
            // "nothing to do" as well as "error".
            if (i2 == 0)
                return false;

            // Every slot starts as an empty string. Later loops treat an empty slot as excluded,
            // so slots the list query does not reach are skipped in the same way.
            billIDs = new string[i2];
            for (i = 0; i < billIDs.Length; i++)
                billIDs[i] = "";

            #region Save Bill IDs

            try
            {
                SqlCmd2 = new SqlCommand();
                SqlCmd2.Connection = SqlConn;
                SqlCmd2.CommandType = CommandType.Text;
                tempQuery = "";
                tempQuery = "SELECT Bill.BillID " +
                           "FROM Bill, OrderAgreement, AgreementPost " +
                           "WHERE Bill.Active = 'True' " +
                           "AND Bill.Billed = 'False' " +
                           "AND Bill.BillID = AgreementPost.BillID " +
                           "AND AgreementPost.Active = 'True' " +
                           "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                           "AND OrderAgreement.Active = 'True' " +
                           "AND OrderAgreement.Terminated = 'False' " +
                           "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                           "AND OrderAgreement.KeepBilling = 'False'";

                SqlCmd2.CommandText = String.Format(tempQuery, this.Name);
                SqlConn.Open();

                SqlReader2 = SqlCmd2.ExecuteReader();
                // Reset so i2 becomes the write position. IDs land in reader order, e.g. three
                // rows fill slots 0, 1 and 2.
                i2 = 0;
                if (SqlReader2.HasRows)
                {
                    while (SqlReader2.Read())
                    {
                        billIDs[Convert.ToInt32(i2.ToString())] = SqlReader2["BillID"].ToString();
                        i2++;
                    }
                }
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                return returnValue = false;
            }
            finally
            {
                SqlConn.Close();
            }

            #endregion

            #region Check To See If Customer Has More Agreements

            // Runs once per slot. If the bill's own agreement posts lead to an active,
            // non-canceled, renewing, non-terminated agreement, the bill is not final and its slot
            // is blanked.
            for (Int32 j = 0; j < billIDs.Length; j++)
            {
                try
                {
                    SqlCmd = new SqlCommand();
                    SqlCmd.Connection = SqlConn;
                    SqlCmd.CommandType = CommandType.Text;
                    tempQuery = "";
                    tempQuery = "SELECT OrderAgreement.OrderAgreementID " +
                            "FROM Bill, OrderAgreement, AgreementPost " +
                            "WHERE Bill.BillID = @BillID " +
                            "AND Bill.BillID = AgreementPost.BillID " +
                            "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "+
                            "AND OrderAgreement.Active = 'True' "+
                            "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' "+
                            "AND OrderAgreement.Terminated = 'False'";
                    SqlCmd.CommandText = String.Format(tempQuery, this.Name);
                    SqlCmd.Parameters.AddWithValue("@BillID", billIDs[j]);
                    SqlConn.Open();

                    SqlReader2 = SqlCmd.ExecuteReader();
                    if (SqlReader2.HasRows)
                    {
                        // A single matching row is enough to blank the slot. The agreement ID read
                        // into tempID does not affect the result.
                        while (SqlReader2.Read())
                        {
                            tempID = SqlReader2["OrderAgreementID"].ToString();
                            billIDs[j] = "";
                        }
                    }
                }
                catch (SqlException SqlException)
                {
                    SqlExceptionError(SqlException);
                    return returnValue = false;
                }
                finally
                {
                    SqlConn.Close();
                }
            }

            // This value does not reach the update, because the contract loop below overwrites
            // currentBillDate with agreement start dates.
            currentBillDate = DateTime.Now;

            #endregion

            #region Check if customer is still under contract
            // Holds the customer of the bill being checked. It is reassigned for each non-empty
            // slot before use.
            string tempCustomerID = "";
            for (Int32 j = 0; j < billIDs.Length; j++)
            {
                // Slots blanked by the agreement check are skipped, so they cost no further
                // queries.
                if (!String.IsNullOrEmpty(billIDs[j]))
                {
                    try
                    {
                        SqlCmd = new SqlCommand();
                        SqlCmd.Connection = SqlConn;
                        SqlCmd.CommandType = CommandType.Text;
                        tempQuery = "";
                        tempQuery = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        SqlCmd.CommandText = String.Format(tempQuery, this.Name);
                        SqlCmd.Parameters.AddWithValue("@BillID", billIDs[j]);
                        SqlConn.Open();

                        SqlReader2 = SqlCmd.ExecuteReader();
                        if (SqlReader2.HasRows)
                        {
                            SqlReader2.Read();
                            tempCustomerID = SqlReader2["CustomerID"].ToString();
                        }
                        else
                        {
                            // A bill without a customer row aborts the whole run, so no bill gets
                            // LastBill set on this call.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException SqlException)
                    {
                        SqlExceptionError(SqlException);
                        return returnValue = false;
                    }
                    finally
                    {
                        SqlConn.Close();
                    }

                    try
                    {
                        SqlCmd2 = new SqlCommand();
                        SqlCmd2.Connection = SqlConn;
                        SqlCmd2.CommandType = CommandType.Text;
                        tempQuery = "";
                        // Reads every active, non-terminated agreement of the customer, not only
                        // the one linked to this bill.
                        tempQuery = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        SqlCmd2.CommandText = String.Format(tempQuery, this.Name);
                        SqlCmd2.Parameters.AddWithValue("@CustomerID", tempCustomerID);
                        SqlConn.Open();

                        SqlReader = SqlCmd2.ExecuteReader();
                        if (SqlReader.HasRows)
                        {
                            while (SqlReader.Read())
                            {
                                // StartDate plus Length months is the contract end. For example,
                                // start 2020-01-15 with Length 12 gives 2021-01-15.
                                currentBillDate = Convert.ToDateTime(SqlReader["StartDate"].ToString());
                                tempDate = currentBillDate.AddMonths(Convert.ToInt16(SqlReader["Length"].ToString()));
                                // The bill is kept out if any of the customer's agreements has a
                                // bill date before its contract end, or is set to keep billing.
                                // With the end 2021-01-15 above, a BillDate of 2020-12-15 blanks
                                // the slot.
                                if (Convert.ToDateTime(SqlReader["BillDate"].ToString()) < tempDate || Convert.ToBoolean(SqlReader["KeepBilling"].ToString()) == true)
                                {
                                    billIDs[j] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException SqlException)
                    {
                        SqlExceptionError(SqlException);
                        return returnValue = false;
                    }
                    finally
                    {
                        SqlConn.Close();
                    }
                }                
            }

            #endregion

            // The timestamp is reset after the contract loop so DateModified records the current
            // time and not the last StartDate read.
            currentBillDate = DateTime.Now;

            #region Update the last bills
            // i2 is reused as the loop index, since its earlier role as the array write position
            // is finished.
            for (i2 = 0; i2 < billIDs.Length; i2++)
            {
                if (!String.IsNullOrEmpty(billIDs[i2]))
                {
                    try
                    {
                        SqlCmd = new SqlCommand();
                        SqlCmd.Connection = SqlConn;
                        SqlCmd.CommandType = CommandType.Text;
                        tempQuery = "";
                        // No LastBill condition here, so a bill that is already flagged is written
                        // again with new modification data.
                        tempQuery = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, " +
                                    "UserModified = @UserModified WHERE BillID = @BillID";
                        SqlCmd.CommandText = String.Format(tempQuery, this.Name);
                        SqlCmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentBillDate));
                        SqlCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        SqlCmd.Parameters.AddWithValue("@BillID", billIDs[i2]);
                        SqlConn.Open();

                        // The affected-row count in i is not checked. The log entry below follows
                        // either way.
                        i = SqlCmd.ExecuteNonQuery();
                    }
                    catch (SqlException SqlException)
                    {
                        SqlExceptionError(SqlException);
                        return returnValue = false;
                    }
                    finally
                    {
                        SqlConn.Close();
                    }
                    // The log entry is written after the connection is closed, one per updated
                    // bill ID.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billIDs[i2]);
                }
            }
            #endregion

            return true;
        }


        /// <summary>
        /// Same stages as the older variant, but candidates come straight from Bill and agreements
        /// are matched by customer. Returns false when there are no candidates or on a
        /// SqlException, and true otherwise.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            #region Variables

            Boolean returnValue = true;

            SqlConnection SqlConn = new SqlConnection();
            SqlConn = ConnectToDatabase(databaseConnection2);
            SqlCommand SqlCmd;

            SqlCommand SqlCmd2;
            SqlDataReader SqlReader;
            SqlDataReader SqlReader2;

            Int32 i2 = 0;

            Int32 i;

            DateTime tempDate = new DateTime();
            DateTime currentBillDate = new DateTime();

            DateTime tempDateSt;

            string tempQuery;

            string[] billIDs;

            #endregion

            #region Count Bills To Update

            try
            {
                SqlCmd2 = new SqlCommand();
                SqlCmd2.Connection = SqlConn;
                SqlCmd2.CommandType = CommandType.Text;
                tempQuery = "";
                // Candidates are active, unbilled bills that are neither terminated nor marked
                // Collect. No agreement join is made here.
                tempQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                          "FROM Bill WHERE Bill.Active = 'True' " +
                          "AND Bill.Billed = 'False' " +
                          "AND Bill.Terminated = 'False' " +
                          "AND Bill.Collect = 'False'";

                SqlCmd2.CommandText = String.Format(tempQuery, this.Name);
                SqlConn.Open();

                SqlReader2 = SqlCmd2.ExecuteReader();
                if (SqlReader2.HasRows)
                {
                    SqlReader2.Read();
                    i2 = Convert.ToInt32(SqlReader2["COUNT"].ToString());
                }
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                return returnValue = false;
            }
            finally
            {
                SqlConn.Close();
            }
            #endregion

            // No candidates leads to false before any other query runs.
            if (i2 == 0)
                return false;

            // Empty strings mark excluded slots for every later loop, as in the older variant.
            billIDs = new string[i2];
            for (i = 0; i < billIDs.Length; i++)
                billIDs[i] = "";

            #region Save Bill IDs

            try
            {
                SqlCmd2 = new SqlCommand();
                SqlCmd2.Connection = SqlConn;
                SqlCmd2.CommandType = CommandType.Text;
                tempQuery = "";
                tempQuery = "SELECT Bill.BillID " +
                           "FROM Bill WHERE Bill.Active = 'True' " +
                           "AND Bill.Billed = 'False' " +
                           "AND Bill.Terminated = 'False' " +
                           "AND Bill.Collect = 'False'";

                SqlCmd2.CommandText = String.Format(tempQuery, this.Name);
                SqlConn.Open();

                SqlReader2 = SqlCmd2.ExecuteReader();
                // i2 becomes the write position, filling slots in reader order.
                i2 = 0;
                if (SqlReader2.HasRows)
                {
                    while (SqlReader2.Read())
                    {
                        billIDs[Convert.ToInt32(i2.ToString())] = SqlReader2["BillID"].ToString();
                        i2++;
                    }
                }
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                return returnValue = false;
            }
            finally
            {
                SqlConn.Close();
            }

            #endregion

            #region Check To See If Customer Has More Agreements

            // Checks every slot. If the bill's customer has any active, non-canceled,
            // non-terminated agreement, the bill is not the last one and its slot is blanked.
            for (Int32 j = 0; j < billIDs.Length; j++)
            {
                try
                {
                    SqlCmd = new SqlCommand();
                    SqlCmd.Connection = SqlConn;
                    SqlCmd.CommandType = CommandType.Text;
                    tempQuery = "";
                    // This matches on Bill.CustomerID, unlike the older variant's join through
                    // AgreementPost, so any agreement of the customer counts.
                    tempQuery = "SELECT OrderAgreement.OrderAgreementID " +
                            "FROM Bill, OrderAgreement " +
                            "WHERE Bill.BillID = @BillID " +
                            "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                            "AND OrderAgreement.Active = 'True' "+
                            "AND OrderAgreement.Canceled = 'False' "+
                            "AND OrderAgreement.Terminated = 'False'";
                    SqlCmd.CommandText = String.Format(tempQuery, this.Name);
                    SqlCmd.Parameters.AddWithValue("@BillID", billIDs[j]);
                    SqlConn.Open();

                    SqlReader2 = SqlCmd.ExecuteReader();
                    if (SqlReader2.HasRows)
                    {
                        while (SqlReader2.Read())
                        {
                            string tempID = SqlReader2["OrderAgreementID"].ToString();
                            billIDs[j] = "";
                        }
                    }
                }
                catch (SqlException SqlException)
                {
                    SqlExceptionError(SqlException);
                    return returnValue = false;
                }
                finally
                {
                    SqlConn.Close();
                }
            }

            // This value is overwritten in the due-date loop and reset before the update.
            currentBillDate = DateTime.Now;
            #endregion

            #region Check if bill is due
            for (Int32 j = 0; j < billIDs.Length; j++)
            {
                if (!String.IsNullOrEmpty(billIDs[j]))
                {
                    try
                    {
                        SqlCmd2 = new SqlCommand();
                        SqlCmd2.Connection = SqlConn;
                        SqlCmd2.CommandType = CommandType.Text;

                        tempQuery = "";
                        // Reads every active, non-terminated agreement of the bill's customer,
                        // canceled ones included, with the fields needed for the contract end and
                        // the cancellation end.
                        tempQuery = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate"+
                                    ",OrderAgreement.CancelTime,OrderAgreement.CancelDate " +
                                        "FROM Bill, OrderAgreement " +
                                        "WHERE Bill.BillID = @BillID " +
                                        "AND Bill.CustomerID = OrderAgreement.CustomerID "+
                                        "AND OrderAgreement.Active = 'True' " +
                                        "AND OrderAgreement.Terminated = 'False'";
                        SqlCmd2.CommandText = String.Format(tempQuery, this.Name);
                        SqlCmd2.Parameters.AddWithValue("@BillID", billIDs[j]);
                        SqlConn.Open();

                        SqlReader = SqlCmd2.ExecuteReader();

                        if (SqlReader.HasRows)
                        {
                            while (SqlReader.Read())
                            {
                                // Once one agreement row has blanked the slot, the remaining rows
                                // for that bill are skipped.
                                if (!String.IsNullOrEmpty(billIDs[j]))
                                {
                                    currentBillDate = Convert.ToDateTime(SqlReader["StartDate"].ToString());
                                    // Contract end is StartDate plus Length months. For example,
                                    // 2020-01-01 plus 12 gives 2021-01-01.
                                    tempDateSt = currentBillDate.AddMonths(Convert.ToInt16(SqlReader["Length"].ToString()));
                                    tempDate = Convert.ToDateTime(SqlReader["CancelDate"].ToString());
                                    // Cancellation end is CancelDate plus CancelTime months, read
                                    // as strings and converted.
                                    DateTime cancelEndDate = tempDate.AddMonths(Convert.ToInt16(SqlReader["CancelTime"].ToString()));

                                    // A bill dated before its contract end is not the last one.
                                    // With the end 2021-01-01 above, a BillDate of 2020-11-01
                                    // blanks the slot.
                                    if (Convert.ToDateTime(SqlReader["BillDate"].ToString()) < tempDateSt)
                                    {
                                        billIDs[j] = "";
                                    }
                                    // Past the agreement end, the invoice is still kept out when
                                    // the cancellation period runs beyond its bill date: CancelDate
                                    // plus CancelTime months, e.g. CancelDate 2020-12-01 with
                                    // CancelTime 3 gives 2021-03-01, which is later than a bill
                                    // date of 2021-02-01.
                                    if (Convert.ToDateTime(SqlReader["BillDate"].ToString()) >= tempDateSt && cancelEndDate > Convert.ToDateTime(SqlReader["BillDate"].ToString()))
                                    {
                                        billIDs[j] = "";
                                    }
                                }
                            }
                        }
                    }
                    catch (SqlException SqlException)
                    {
                        SqlExceptionError(SqlException);
                        return returnValue = false;
                    }
                    finally
                    {
                        SqlConn.Close();
                    }
                }
            }
            #endregion

            // The reset is needed because the due-date loop left the last StartDate in
            // currentBillDate. Without it, DateModified would get that date.
            currentBillDate = DateTime.Now;

            #region Update the last bills
            for (Int32 j = 0; j < billIDs.Length; j++)
            {
                if (!String.IsNullOrEmpty(billIDs[j]))
                {
                    try
                    {
                        SqlCmd = new SqlCommand();
                        SqlCmd.Connection = SqlConn;
                        SqlCmd.CommandType = CommandType.Text;
                        tempQuery = "";
                        // The LastBill = 'False' condition makes a repeat run leave
                        // already-flagged bills unchanged. In that case ExecuteNonQuery returns 0.
                        tempQuery = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, " +
                                    "UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        SqlCmd.CommandText = String.Format(tempQuery, this.Name);
                        SqlCmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentBillDate));
                        SqlCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        SqlCmd.Parameters.AddWithValue("@BillID", billIDs[j]);
                        SqlConn.Open();

                        // The row count is stored but not tested.
                        i = SqlCmd.ExecuteNonQuery();
                    }
                    catch (SqlException SqlException)
                    {
                        SqlExceptionError(SqlException);
                        return returnValue = false;
                    }
                    finally
                    {
                        SqlConn.Close();
                    }
                    // The log entry is written for each kept ID after the connection closes,
                    // whatever row count the update returned.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billIDs[j]);
                }
            }
            #endregion

            // When execution gets here returnValue is still true, since every failure path returns
            // early.
            return returnValue;
        }


        /// <summary>
        /// type serves both as the selector passed to GetBillAmountArray and as the index into the
        /// array it returns. For example, type 2 returns element 2.
        /// </summary>
        private double GetBillAmount(string billID, Int16 type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
    }
}

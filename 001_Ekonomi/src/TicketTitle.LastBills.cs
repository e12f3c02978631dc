/*
 * Both methods find unbilled bills that should be the final bill of an agreement and set their
 * LastBill flag, and a small helper at the end picks one price for a bill. Each method counts
 * candidate bills, sizes a string array to that count and fills it with bill ids, then runs one
 * query per bill to blank out slots for bills that must keep billing. After that it updates and
 * logs every slot still filled. An empty string is the "dropped" marker shared by all passes, so
 * the passes have to run in this order. Every query uses the same connection, opened in each try
 * block and closed in its finally. A SqlException is shown through SqlExceptionError and ends the
 * method with false, and updates already executed stay in place because no transaction wraps them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TicketTitle : Form
    {
        /// <summary>
        /// This function is the older way to mark bills as 'LastBill'.
        /// It goes like this:
        /// 1. Get a count of the unbilled bills on canceled or non-renewed
        ///    agreements that don't keep billing
        /// 2. Get the ids for all those records
        /// 3. Remove the bills bound to a running agreement from the list
        /// 4. Remove the bills whose customer has an agreement still within
        ///    its length or with the 'KeepBilling' flag set
        /// </summary>
        /// <returns>True/False</returns>
        private bool OLD_UpdateLastBills()
        {
            // ConnectToDatabase supplies the connection, replacing the one just built. Every
            // command below reuses it, so each block must close it in its finally before the next
            // block calls Open again.
            SqlConnection tempCon = new SqlConnection();
            tempCon = ConnectToDatabase(databaseConnection2);

            // Get a count of the bills to create a list
            int noOfIDs = 0;
            try
            {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand.Connection = tempCon;
                selectCommand.CommandType = CommandType.Text;
                // A bill counts when it is active and unbilled and is linked through an active
                // AgreementPost to an active, unterminated agreement that is canceled or not
                // renewing and does not keep billing. Because this is a join, a bill linked
                // through two such posts is counted twice; the id query below uses the same
                // filter, so it returns the same rows.
                selectCommand.CommandText =
                    "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                    "FROM Bill, OrderAgreement, AgreementPost WHERE " +
                    "Bill.Active = 'True' AND Bill.Billed = 'False' AND " +
                    "Bill.BillID = AgreementPost.BillID AND " +
                    "AgreementPost.Active = 'True' AND " +
                    "AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND " +
                    "OrderAgreement.Active = 'True' AND " +
                    "OrderAgreement.Terminated = 'False' " +
                    "AND (OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False') " +
                    "AND OrderAgreement.KeepBilling = 'False'";
                selectCommand.CommandText = string.Format(selectCommand.CommandText, Name);

                tempCon.Open();
                SqlDataReader selectReader = selectCommand.ExecuteReader();
                // COUNT without GROUP BY returns exactly one row, so this branch reads the count
                // whenever the query succeeds, even when the count is zero.
                if (selectReader.HasRows)
                {
                    selectReader.Read();
                    noOfIDs = Convert.ToInt32(selectReader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                tempCon.Close();
            }
            // Here false means no candidate bills were found, which the caller sees the same way
            // as a database error.
            if (noOfIDs == 0)
                return false;

            // The array is sized by the count just read, and every slot starts empty, so a slot
            // the reader never fills is treated as dropped.
            string[] confirmedPostalIDsNo1 = new string[noOfIDs];

            // initialise the array
            for (int i = 0; i < confirmedPostalIDsNo1.Length; i++)
                confirmedPostalIDsNo1[i] = "";

            // retrieve the data
            try
            {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand.Connection = tempCon;
                selectCommand.CommandType = CommandType.Text;
                selectCommand.CommandText =
                    "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE " +
                    "Bill.Active = 'True' AND Bill.Billed = 'False' AND " +
                    "Bill.BillID = AgreementPost.BillID AND " +
                    "AgreementPost.Active = 'True' AND " +
                    "AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND " +
                    "OrderAgreement.Active = 'True' AND " +
                    "OrderAgreement.Terminated = 'False' " +
                    "AND (OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False') " +
                    "AND OrderAgreement.KeepBilling = 'False'";
                selectCommand.CommandText = string.Format(selectCommand.CommandText, Name);

                tempCon.Open();
                SqlDataReader selectReader = selectCommand.ExecuteReader();
                // noOfIDs is reused as the write index, so ids land in slots 0, 1, 2 and so on in
                // the order the server returns them.
                noOfIDs = 0;
                if (selectReader.HasRows)
                {
                    while (selectReader.Read())
                    {
                        confirmedPostalIDsNo1[noOfIDs] = selectReader["BillID"].ToString();
                        noOfIDs++;
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                tempCon.Close();
            }

            // check if the agreementpost is running
            for (int i = 0; i < confirmedPostalIDsNo1.Length; i++)
            {
                // connect to database
                try
                {
                    SqlCommand selectCommand = new SqlCommand();
                    selectCommand.Connection = tempCon;
                    selectCommand.CommandType = CommandType.Text;
                    // The earlier filter only required one linked agreement to be canceled or not
                    // renewing. This query removes a bill if any of its posts, active or not, also
                    // links it to an active, renewing, uncanceled and unterminated agreement.
                    selectCommand.CommandText =
                        "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE " +
                        "Bill.BillID = @BillID AND " +
                        "Bill.BillID = AgreementPost.BillID AND " +
                        "AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND " +
                        "OrderAgreement.Active = 'True' AND " +
                        "OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND " +
                        "OrderAgreement.Terminated = 'False'";
                    selectCommand.CommandText = string.Format(selectCommand.CommandText, Name);
                    selectCommand.Parameters.AddWithValue("@BillID", confirmedPostalIDsNo1[i]);

                    tempCon.Open();
                    SqlDataReader selectReader =
                        selectCommand.ExecuteReader();

                    string ordAgrID = "";

                    if (selectReader.HasRows)
                    {
                        while (selectReader.Read())
                        {
                            ordAgrID = selectReader["OrderAgreementID"].ToString();
                            // Any row at all means the bill is tied to a renewing agreement that is not
                            // cancelled or terminated, so the slot is emptied. An empty string
                            // marks a bill as dropped, and every later loop skips empty slots.
                            confirmedPostalIDsNo1[i] = "";
                        }
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return false;
                }
                finally
                {
                    tempCon.Close();
                }
            }
            // startDate is only a holder that each agreement row overwrites.
            DateTime startDate = DateTime.Now;

            // customerID is declared outside the loop, and each filled slot overwrites it before
            // it is used.
            string customerID = "";
            // check for the agreement the bill is bound to
            for (int i = 0; i < confirmedPostalIDsNo1.Length; i++)
            {
                if (!string.IsNullOrEmpty(confirmedPostalIDsNo1[i]))
                {
                    // connect to database
                    try
                    {
                        // retrieve customerid
                        SqlCommand selectCommand = new SqlCommand();
                        selectCommand.Connection = tempCon;
                        selectCommand.CommandType = CommandType.Text;
                        // If the bill has no row, the method returns false after the message. No
                        // update has run at this point, so nothing in the database has changed.
                        selectCommand.CommandText =
                            "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        selectCommand.CommandText = string.Format(selectCommand.CommandText, Name);
                        selectCommand.Parameters.AddWithValue("@BillID", confirmedPostalIDsNo1[i]);

                        tempCon.Open();
                        SqlDataReader selectReader =
                            selectCommand.ExecuteReader();

                        if (selectReader.HasRows)
                        {
                            selectReader.Read();
                            customerID = selectReader["CustomerID"].ToString();
                        }
                        else
                        {
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return false;
                    }
                    finally
                    {
                        tempCon.Close();
                    }

                    // check if the agreementpost is running
                    try
                    {
                        SqlCommand selectCommand = new SqlCommand();
                        selectCommand.Connection = tempCon;
                        selectCommand.CommandType = CommandType.Text;
                        // This query reads every active, unterminated agreement of the customer,
                        // not just the one linked to the bill, so any of them can keep the bill
                        // from being marked.
                        selectCommand.CommandText =
                            "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND " +
                            "Active = 'True' AND " +
                            "Terminated = 'False'";
                        selectCommand.CommandText = string.Format(selectCommand.CommandText, Name);
                        selectCommand.Parameters.AddWithValue("@CustomerID", customerID);

                        tempCon.Open();
                        SqlDataReader selectReader =
                            selectCommand.ExecuteReader();

                        DateTime endDate = DateTime.Now;

                        if (selectReader.HasRows)
                        {
                            while (selectReader.Read())
                            {

                                startDate = Convert.ToDateTime(selectReader["StartDate"].ToString());
                                // AddMonths keeps the day and clamps it to the month's end. For
                                // example, a StartDate on the 31st of month 1 with Length 1 gives
                                // an endDate on the last day of month 2. Length has to convert to
                                // a 16-bit integer; a failed conversion throws a non-SQL exception
                                // that this catch does not handle.
                                endDate = startDate.AddMonths(Convert.ToInt16(selectReader["Length"].ToString()));

                                // One matching row is enough to drop the bill, and later rows
                                // never refill the slot. For example, a start in month 1 with
                                // Length 12 ends in month 13, so a BillDate in month 12 drops the
                                // bill. A BillDate in month 14 keeps it marked unless KeepBilling
                                // is true on any row.
                                if (Convert.ToDateTime(selectReader["BillDate"].ToString()) < endDate || Convert.ToBoolean(selectReader["KeepBilling"].ToString()) == true) 
                                    confirmedPostalIDsNo1[i] = "";

                            }
                        }
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return false;
                    }
                    finally
                    {
                        tempCon.Close();
                    }
                }

            }

            // One timestamp is taken before the loop, so every bill marked in this run gets the
            // same DateModified.
            DateTime updateStart = DateTime.Now;

            // update 'LastBill' 
            for (int i = 0; i < confirmedPostalIDsNo1.Length; i++)
            {
                if (!string.IsNullOrEmpty(confirmedPostalIDsNo1[i]))
                {
                    try
                    {
                        SqlCommand updateCommand = new SqlCommand();
                        updateCommand.Connection = tempCon;
                        updateCommand.CommandType = System.Data.CommandType.Text;
                        string cmdText = "";
                        // The update sets the flag together with the audit columns. The user name
                        // goes in as a parameter, with an empty string when UserName is null.
                        cmdText = "UPDATE Bill SET LastBill = 'True', " +
                            "DateModified = '" + ConvertToSqlDateTime(updateStart) + "', " +
                            "UserModified = @UserModified " +
                            "WHERE BillID = @BillID";
                        updateCommand.CommandText = string.Format(cmdText, Name);
                        updateCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        updateCommand.Parameters.AddWithValue("@BillID", confirmedPostalIDsNo1[i]);
                        // Execute the update
                        tempCon.Open();
                        int RowsAffected = updateCommand.ExecuteNonQuery();
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return false;
                    }
                    finally
                    {
                        tempCon.Close();
                    }

                    // The log entry is written after the connection closes, and only when the
                    // update did not throw. It does not depend on how many rows matched.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", confirmedPostalIDsNo1[i]);

                }
            }


            // True means the whole pass finished, even when every slot was dropped and nothing was
            // updated.
            return true;
        }

        /// <summary>
        /// This function is the new and more precise way to mark new bills as
        /// 'LastBill'. It goes like this:
        /// 1. Get a count of the active, unbilled bills
        /// 2. Get the ids for all those records
        /// 3. Remove the bills whose customer has a running agreement
        /// 4. Remove the bills still within an agreement's length or whose
        ///    cancel time reaches past the bill's date
        /// </summary>
        /// <returns>True/False</returns>
        private bool NewUpdateLastBills()
        {
            SqlConnection tempCon = new SqlConnection();
            tempCon = ConnectToDatabase(databaseConnection2);

            // Get a count of the bills to create a list
            int noOfIDs = 0;
            try
            {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand.Connection = tempCon;
                selectCommand.CommandType = CommandType.Text;
                // This candidate set has no agreement join. It takes every active bill that is
                // unbilled, unterminated and has Collect false. A bill whose customer has no
                // agreements therefore passes both later checks and is marked.
                selectCommand.CommandText =
                    "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                    "FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND " +
                    "Bill.Terminated = 'False' " +
                    "AND Bill.Collect = 'False'";
                selectCommand.CommandText = string.Format(selectCommand.CommandText, Name);

                tempCon.Open();
                SqlDataReader selectReader = selectCommand.ExecuteReader();
                if (selectReader.HasRows)
                {
                    selectReader.Read();
                    noOfIDs = Convert.ToInt32(selectReader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                tempCon.Close();
            }
            // As in the older method, false here also covers the case of no candidates.
            if (noOfIDs == 0)
                return false;

            string[] confirmedPostalIDsNo1 = new string[noOfIDs];

            // initialise the array
            for (int i = 0; i < confirmedPostalIDsNo1.Length; i++)
                confirmedPostalIDsNo1[i] = "";

            // retrieve the data
            try
            {
                SqlCommand selectCommand = new SqlCommand();
                selectCommand.Connection = tempCon;
                selectCommand.CommandType = CommandType.Text;
                selectCommand.CommandText =
                    "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND " +
                    "Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                selectCommand.CommandText = string.Format(selectCommand.CommandText, Name);

                tempCon.Open();
                SqlDataReader selectReader = selectCommand.ExecuteReader();

                noOfIDs = 0;
                if (selectReader.HasRows)
                {
                    while (selectReader.Read())
                    {
                        confirmedPostalIDsNo1[noOfIDs] = selectReader["BillID"].ToString();
                        noOfIDs++;
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                tempCon.Close();
            }

            // check if the customer has a running agreement
            for (int i = 0; i < confirmedPostalIDsNo1.Length; i++)
            {
                // connect to database
                try
                {
                    SqlCommand selectCommand = new SqlCommand();
                    selectCommand.Connection = tempCon;
                    selectCommand.CommandType = CommandType.Text;
                    // Unlike the older method, the link goes through the bill's CustomerID rather
                    // than AgreementPost, and renewal is ignored. Any active, uncanceled,
                    // unterminated agreement of the customer drops the bill.
                    selectCommand.CommandText =
                        "SELECT OrderAgreement.OrderAgreementID " +
                        "FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND " +
                        "Bill.CustomerID = OrderAgreement.CustomerID AND " +
                        "OrderAgreement.Active = 'True' AND " +
                        "OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    selectCommand.CommandText = string.Format(selectCommand.CommandText, Name);
                    selectCommand.Parameters.AddWithValue("@BillID", confirmedPostalIDsNo1[i]);

                    tempCon.Open();
                    SqlDataReader selectReader = selectCommand.ExecuteReader();

                    string ordAgrId = "";

                    if (selectReader.HasRows)
                    {
                        while (selectReader.Read())
                        {
                            ordAgrId = selectReader["OrderAgreementID"].ToString();
                            confirmedPostalIDsNo1[i] = "";
                        }
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return false;
                }
                finally
                {
                    tempCon.Close();
                }
            }
            // check for the agreement the bill is bound to - billdate
            DateTime startDate = DateTime.Now;
            // endDate and canDate keep the values of the last row read; they are not used once the
            // loop ends.
            DateTime endDate = DateTime.Now;
            DateTime canDate = DateTime.Now;
            for (int i = 0; i < confirmedPostalIDsNo1.Length; i++)
            {
                if (!string.IsNullOrEmpty(confirmedPostalIDsNo1[i]))
                {
                    // connect to database
                    try
                    {
                        SqlCommand selectCommand = new SqlCommand();
                        selectCommand.Connection = tempCon;
                        selectCommand.CommandType = CommandType.Text;
                        // For a bill still in the list, the previous pass found no active,
                        // uncanceled and unterminated agreement for its customer. The rows here
                        // are the customer's active, unterminated agreements that pass did not
                        // match.
                        selectCommand.CommandText =
                            "SELECT OrderAgreement.StartDate,OrderAgreement.Length," +
                            "OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate " +
                            "FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND " +
                            "Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' " +
                            "AND OrderAgreement.Terminated = 'False'";
                        selectCommand.CommandText = string.Format(selectCommand.CommandText, Name);
                        selectCommand.Parameters.AddWithValue("@BillID", confirmedPostalIDsNo1[i]);

                        tempCon.Open();
                        SqlDataReader selectReader = selectCommand.ExecuteReader();

                        if (selectReader.HasRows)
                        {
                            // The loop checks the slot before reading each row, so once a row
                            // drops the bill, the remaining rows are neither read nor converted.
                            while (selectReader.Read() && confirmedPostalIDsNo1[i] != "")
                            {
                                startDate = Convert.ToDateTime(selectReader["StartDate"].ToString());
                                endDate = startDate.AddMonths(Convert.ToInt16(selectReader["Length"].ToString()));

                                // CancelDate has to convert to a date. A NULL column turns into an
                                // empty string through ToString, Convert.ToDateTime rejects it,
                                // and that exception is not a SqlException, so the catch below
                                // does not handle it.
                                canDate = Convert.ToDateTime(selectReader["CancelDate"].ToString());
                                // canceledDate is CancelDate moved forward by CancelTime months.
                                // For example, a CancelDate on the 10th of month 5 with CancelTime
                                // 3 gives the 10th of month 8. A BillDate in month 7 that is past
                                // endDate is then dropped by the second test, while a BillDate on
                                // the 10th of month 8 stays marked.
                                DateTime canceledDate = canDate.AddMonths(Convert.ToInt16(selectReader["CancelTime"].ToString()));

                                // A BillDate before the agreement's end always drops the bill,
                                // whatever the cancel dates are.
                                if (Convert.ToDateTime(selectReader["BillDate"].ToString()) < endDate)
                                    confirmedPostalIDsNo1[i] = "";

                                // Even when BillDate is on or after the end, a notice period that
                                // runs past BillDate keeps the customer billed, so the bill is
                                // dropped.
                                if (Convert.ToDateTime(selectReader["BillDate"].ToString()) >= endDate && canceledDate > Convert.ToDateTime(selectReader["BillDate"].ToString()))
                                    confirmedPostalIDsNo1[i] = "";
                            }
                        }
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return false;
                    }
                    finally
                    {
                        tempCon.Close();
                    }
                }
            }
            // As in the older method, all bills marked in this run share this one DateModified
            // value.
            DateTime updateStart = DateTime.Now;

            // update 'LastBill' 
            for (int i = 0; i < confirmedPostalIDsNo1.Length; i++)
            {
                if (!string.IsNullOrEmpty(confirmedPostalIDsNo1[i]))
                {
                    try
                    {
                        SqlCommand updateCommand = new SqlCommand();
                        updateCommand.Connection = tempCon;
                        updateCommand.CommandType = System.Data.CommandType.Text;
                        string cmdText = "";
                        // The extra LastBill = 'False' condition leaves bills that are already
                        // marked untouched, including their DateModified and UserModified. The log
                        // entry below is still written for such a bill even though no row changed.
                        cmdText = "UPDATE Bill SET LastBill = 'True', " +
                                  "DateModified = '" + ConvertToSqlDateTime(updateStart) + "', " +
                                  "UserModified = @UserModified " +
                                  "WHERE BillID = @BillID " +
                                  "AND LastBill = 'False'";
                        updateCommand.CommandText = string.Format(cmdText, Name);
                        updateCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        updateCommand.Parameters.AddWithValue("@BillID", confirmedPostalIDsNo1[i]);
                        // Execute the update
                        tempCon.Open();
                        int RowsAffected = updateCommand.ExecuteNonQuery();
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return false;
                    }
                    finally
                    {
                        tempCon.Close();
                    }

                    // The log is written only after an update that did not throw, keyed by the
                    // bill id string.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", confirmedPostalIDsNo1[i]);
                }
            }

            // As in the older method, true only says the passes finished, not that any bill was
            // marked.
            return true;
        }

        /// <summary>
        /// Returns selected price for a bill
        /// </summary>
        /// <param name="billID">the bill to retrieve the price for</param>
        /// <param name="type">which price to retrieve</param>
        /// <returns>Double value</returns>
        private double GetBillAmount(string billID, short type)
        {
            // type does two jobs here: it is passed on to GetBillAmountArray and it is also the
            // index read from the result. The returned array must therefore have more than type
            // elements.
            var amount = GetBillAmountArray(billID, type);
            return amount[type];
        }
    }
}

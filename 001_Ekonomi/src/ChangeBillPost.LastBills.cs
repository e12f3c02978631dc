/*
 * Marks unbilled bills as last bills by narrowing a list of bill IDs through a chain of SQL
 * queries, then setting LastBill on each ID that survives. Both update methods follow the same
 * order: count candidate bills, size a string array to that count, fill it with BillIDs, blank out
 * entries that fail later checks, and finally update and log the non-empty entries. An empty
 * string in the array marks a dropped bill, and the per-bill date check and the update loop skip
 * entries holding it. Each query opens the one SqlConnection from ConnectToDatabase and closes it
 * in finally, so the steps run one after another on a connection that is closed between them.
 * GetBillAmount picks one value out of the array built by GetBillAmountArray.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

#endregion

namespace Ekonomi
{
public partial class ChangeBillPost : Form
{
    /// <summary>
    /// Flags as last bills the active, unbilled bills posted through AgreementPost to cancelled or
    /// non-renewing agreements that do not keep billing, after checking the customer's agreement
    /// end dates. Returns false on a SqlException, when the bill's customer is missing, or when no
    /// candidate exists, and true otherwise.
    /// </summary>
    private bool OLD_UpdateLastBills()
    {
        bool success = true;

        // Database connection
        SqlConnection connectionSql = new SqlConnection();
        // The object returned by ConnectToDatabase replaces the one just created, and every query
        // below reuses it, opening and closing it around each command.
        connectionSql = ConnectToDatabase(databaseConnection2);

        // Strings
        string[] str;
        string queryStringSql;

        // Integers
        int i;
        // z first holds the candidate count, which sizes the array, and is later reset and reused
        // as the write index while filling it.
        int z = 0;
        int m;
        int antal;

        // Create a new command 
        SqlCommand cmdSql;

        // DataReaders
        SqlDataReader readerSql;

        // Find bills whose agreements were canceled or are not renewed

        // Count
        try
        {
            // Create a new command 
            cmdSql = new SqlCommand();
            cmdSql.Connection = connectionSql;
            cmdSql.CommandType = CommandType.Text;

            // Query
            queryStringSql = null;
            // The join goes through AgreementPost without DISTINCT, so a bill is counted once per
            // matching post row. The array is therefore sized by rows, and a BillID can appear in
            // it more than once and be updated and logged once per appearance.
            queryStringSql += @"SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost 
               WHERE Bill.Active = 'True' 
               AND Bill.Billed = 'False' 
               AND Bill.BillID = AgreementPost.BillID
               AND AgreementPost.Active = 'True'
               AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID
               AND OrderAgreement.Active = 'True'
               AND OrderAgreement.Terminated = 'False' 
               AND (OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False')
               AND OrderAgreement.KeepBilling = 'False'";

            // Query. 
            cmdSql.CommandText = string.Format(queryStringSql, Name);

            // Open db connection
            connectionSql.Open();

            // CommandText went through string.Format with Name, but the query has no {0}
            // placeholder, so the text is sent unchanged. A literal brace added to any of these
            // queries would make Format throw a FormatException, and the catch here handles only
            // SqlException.
            readerSql = cmdSql.ExecuteReader();

            // COUNT always yields one row, even when nothing matches, so this branch runs and
            // antal becomes 0 in that case.
            if (readerSql.HasRows == true)
            {
                readerSql.Read();
                antal = Convert.ToInt32(readerSql["COUNT"].ToString());

                z = antal;
            }
        }
        catch(SqlException SQLex)
        {
            // SqlExceptionError reports the problem, and the method stops at once with false. No
            // later step runs.
            SqlExceptionError(SQLex);
            success = false;
            return success;
        }
        finally
        {
            connectionSql.Close();
        }


        // An empty candidate set returns false, the same value as a database error, so a caller
        // cannot tell "nothing to flag" from a failure.
        if (z == 0)
        {
            return false;
        }


        // Fill this array with bills that should be updated
        string[] arrayWithBillsToUpdate = new string[z];

        // Clear array
        for (i = 0; i < arrayWithBillsToUpdate.Length; i++)
        {
            // Slots stay empty if the next query returns fewer rows than the count. The later date
            // check and the update loop skip them.
            arrayWithBillsToUpdate[i] = "";
        }


        try
        {

            // Create a new command 
            cmdSql = new SqlCommand();
            cmdSql.Connection = connectionSql;
            cmdSql.CommandType = CommandType.Text;

            // Query
            queryStringSql = null;
            queryStringSql += @"SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost 
               WHERE Bill.Active = 'True' 
               AND Bill.Billed = 'False' 
               AND Bill.BillID = AgreementPost.BillID
               AND AgreementPost.Active = 'True'
               AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID
               AND OrderAgreement.Active = 'True'
               AND OrderAgreement.Terminated = 'False' 
               AND (OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False')
               AND OrderAgreement.KeepBilling = 'False'";

            // Query. 
            cmdSql.CommandText = string.Format(queryStringSql, Name);

            // Open db connection
            connectionSql.Open();

            readerSql = cmdSql.ExecuteReader();

            // The writes below assume this query, which shares the COUNT's WHERE clause, returns
            // no more rows than that count. A row beyond it would index past the end of the array.
            z = 0;
            if (readerSql.HasRows == true)
            {
                while (readerSql.Read() == true)
                {

                    arrayWithBillsToUpdate[z] = readerSql["BillID"].ToString();
                    z++;

                }
            }
        }
        catch(SqlException SQLex)
        {
            SqlExceptionError(SQLex);
            success = false;
            return success;
        }
        finally
        {
            connectionSql.Close();
        }


        // If the bill still has an active agreement remove billID from array.
        m = 0;
        while (m < arrayWithBillsToUpdate.Length)
        {

            // Each bill gets its own command and its own open/close cycle, so the database is
            // queried once per array slot, empty slots included.
            try
            {

                // Create a new command 
                cmdSql = new SqlCommand();
                cmdSql.Connection = connectionSql;
                cmdSql.CommandType = CommandType.Text;

                // Query
                queryStringSql = null;
                // A bill is dropped if any agreement posted to it is still active, renewing, not cancelled
                // and not terminated. An empty string in the array marks a dropped bill.
                queryStringSql += @"SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost
                   WHERE Bill.BillID = @BillID
                   AND Bill.BillID = AgreementPost.BillID 
                   AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID 
                   AND OrderAgreement.Active = 'True' 
                   AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' 
                   AND OrderAgreement.Terminated = 'False'";

                // Query. 
                cmdSql.CommandText = string.Format(queryStringSql, Name);
                cmdSql.Parameters.AddWithValue("@BillID", arrayWithBillsToUpdate[m]);

                // Open db connection
                connectionSql.Open();

                readerSql = cmdSql.ExecuteReader();

                string OrderAgreementID = "";
                if (readerSql.HasRows == true)
                {
                    while (readerSql.Read() == true)
                    {

                        OrderAgreementID = readerSql["OrderAgreementID"].ToString();


                        // One matching row is enough to drop the bill. Further rows only write the
                        // same empty string again.
                        arrayWithBillsToUpdate[m] = "";

                    }
                }
            }
            catch(SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                success = false;
                return success;
            }
            finally
            {
                connectionSql.Close();
            }

            m++;
        } // end while


        DateTime currentDateTime = DateTime.Now;
        DateTime currentDate = DateTime.Now;

        // customerID carries over between iterations. Each pass either overwrites it from the Bill
        // row or returns before using it.
        string customerID = "";

        for (int y = 0; y < arrayWithBillsToUpdate.Length; y++)
        {
            if (string.IsNullOrEmpty(arrayWithBillsToUpdate[y]))
            {
                continue;
            }

            // Get customerID
            try
            {
                // Create a new command 
                cmdSql = new SqlCommand();
                cmdSql.Connection = connectionSql;
                cmdSql.CommandType = CommandType.Text;

                // Query
                queryStringSql = null;
                queryStringSql += @"SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                // Query. 
                cmdSql.CommandText = string.Format(queryStringSql, Name);
                cmdSql.Parameters.AddWithValue("@BillID", arrayWithBillsToUpdate[y]);

                // Open db connection
                connectionSql.Open();

                readerSql = cmdSql.ExecuteReader();

                if (readerSql.HasRows == true)
                {
                    readerSql.Read();

                    customerID = readerSql["CustomerID"].ToString();

                }
                else
                {
                    // A missing Bill row ends the whole method with false. Nothing has been
                    // updated yet at this point, so no bill in the array gets flagged.
                    MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch(SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                success = false;
                return success;
            }
            finally
            {
                connectionSql.Close();
            }

            try
            {
                // Create a new command 
                cmdSql = new SqlCommand();
                cmdSql.Connection = connectionSql;
                cmdSql.CommandType = CommandType.Text;


                // Query
                queryStringSql = null;
                // The agreements are looked up by customer, not through this bill's AgreementPost
                // rows. Any one row that fails the date test drops the bill, and a customer with
                // no active, unterminated agreements leaves it in the array.
                queryStringSql += @"SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

                // Query. 
                cmdSql.CommandText = string.Format(queryStringSql, Name);
                cmdSql.Parameters.AddWithValue("@CustomerID", customerID);

                // Open db connection
                connectionSql.Open();

                readerSql = cmdSql.ExecuteReader();

                if (readerSql.HasRows == true)
                {
                    while (readerSql.Read() == true)
                    {
                        // Determine the date in which the contract ends
                        currentDateTime = Convert.ToDateTime(readerSql["StartDate"].ToString());
                        // The end date is StartDate plus Length months, and Length must fit a
                        // short for Convert.ToInt16. For example, Length 12 puts the end one year
                        // after StartDate.
                        currentDate = currentDateTime.AddMonths(Convert.ToInt16(readerSql["Length"].ToString()));


                        /* HERE WE COMPARE INVOICE DATE WITH THE AGREEMENT END DATE  */

                        // If the bill date is earlier than the contract end date, or the agreement keeps billing, the bill is not a Last Bill.
                        if (Convert.ToDateTime(readerSql["BillDate"].ToString()) < currentDate || Convert.ToBoolean(readerSql["KeepBilling"].ToString()) == success)
                        {
                            // success is still true here, because every failure path has already
                            // returned, so the second test amounts to KeepBilling being true. For
                            // example, with Length 12, a BillDate 11 months after StartDate is
                            // before the end and is dropped. A BillDate 12 months after it, with
                            // KeepBilling false, passes this row.
                            arrayWithBillsToUpdate[y] = "";
                        }
                    }
                }
            }
            catch(SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                success = false;
                return success;
            }
            finally
            {
                connectionSql.Close();
            }

        }


        // Finally update the last bills
        DateTime currentDateTimeUpdate = DateTime.Now;
        // Every non-empty entry left in the array is a last bill. Each one is updated and then
        // logged after its connection is closed.
        for (int a = 0; a < arrayWithBillsToUpdate.Length; a++)
        {
            if (!string.IsNullOrEmpty(arrayWithBillsToUpdate[a]))
            {
                try
                {
                    // Create a new command 
                    cmdSql = new SqlCommand();
                    cmdSql.Connection = connectionSql;
                    cmdSql.CommandType = CommandType.Text;


                    // Update last bills to true
                    queryStringSql = "";
                    // DateModified is spliced in as a literal from ConvertToSqlDateTime.
                    // currentDateTimeUpdate is read once before the loop, so every bill in this
                    // run gets the same timestamp. UserModified falls back to an empty string when
                    // UserName is null.
                    str = new string[] { "UPDATE Bill SET LastBill = 'True', DateModified = '", ConvertToSqlDateTime(currentDateTimeUpdate), "', UserModified = @UserModified WHERE BillID = @BillID" };
                    queryStringSql = string.Concat(str);

                    // Query. 
                    cmdSql.CommandText = string.Format(queryStringSql, Name);
                    cmdSql.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    cmdSql.Parameters.AddWithValue("@BillID", arrayWithBillsToUpdate[a]);

                    // Open db connection
                    connectionSql.Open();

                    // Insert changes for update
                    int executeResultUpdate = cmdSql.ExecuteNonQuery();
                }
                catch(SqlException SQLex)
                {
                    // A failure mid-loop returns false after the earlier bills in the array were
                    // already updated and logged. No transaction wraps the updates, so those
                    // changes remain.
                    SqlExceptionError(SQLex);
                    success = false;
                    return success;
                }
                finally
                {
                    connectionSql.Close();
                }

                // Insert into log
                InsertLogEntry(SqlTransactionType.Update, "Bill", arrayWithBillsToUpdate[a]);
            }
        }


        return success;
    }

    /// <summary>
    /// Flags as last bills the active, unbilled, unterminated, non-collection bills whose customer
    /// has no active uncancelled agreement, and whose bill date is past both the agreement end and
    /// the cancel period. The return values follow the same rules as the method above, without the
    /// missing-customer case.
    /// </summary>
    private bool NewUpdateLastBills()
    {
        bool success = true;

        // Database connection
        SqlConnection connectionSql = new SqlConnection();
        connectionSql = ConnectToDatabase(databaseConnection2);

        // Strings
        string[] str;
        string queryStringSql;

        // Integers
        int i;
        int z = 0;
        int m;
        int antal;

        // Create a new command 
        SqlCommand cmdSql;

        // DataReaders
        SqlDataReader readerSql;

        // Get the number of bills that are active, not billed, not terminated and not a collection bill
        // Count
        try
        {
            // Create a new command 
            cmdSql = new SqlCommand();
            cmdSql.Connection = connectionSql;
            cmdSql.CommandType = CommandType.Text;

            // Query
            queryStringSql = null;
            // Bill is queried alone, without a join, so each row counts once and the array size
            // matches the rows the fill query reads under the same WHERE clause.
            queryStringSql += @"SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill
               WHERE Bill.Active = 'True' 
               AND Bill.Billed = 'False'
               AND Bill.Terminated = 'False'
               AND Bill.Collect = 'False'";

            // Query. 
            cmdSql.CommandText = string.Format(queryStringSql, Name);

            // Open db connection
            connectionSql.Open();

            readerSql = cmdSql.ExecuteReader();

            if (readerSql.HasRows == true)
            {
                readerSql.Read();
                antal = Convert.ToInt32(readerSql["COUNT"].ToString());

                // z = number of bills to check
                z = antal;
            }
        }
        catch(SqlException SQLex)
        {
            SqlExceptionError(SQLex);
            success = false;
            return success;
        }
        finally
        {
            connectionSql.Close();
        }


        // Do not continue if there are no bills
        if (z == 0)
        {
            // As above, an empty candidate set returns false, the same value as an error.
            return false;
        }

        // Fill this array with the bill ids that may be updated
        string[] arrayWithBillsToUpdate = new string[z];

        // Clear array
        for (i = 0; i < arrayWithBillsToUpdate.Length; i++)
        {
            arrayWithBillsToUpdate[i] = "";
        }


        // Find the actual bill IDs
        try
        {

            // Create a new command 
            cmdSql = new SqlCommand();
            cmdSql.Connection = connectionSql;
            cmdSql.CommandType = CommandType.Text;

            // Query
            queryStringSql = null;
            queryStringSql += @"SELECT Bill.BillID FROM Bill
               WHERE Bill.Active = 'True' 
               AND Bill.Billed = 'False'
               AND Bill.Terminated = 'False'
               AND Bill.Collect = 'False'";

            // Query. 
            cmdSql.CommandText = string.Format(queryStringSql, Name);

            // Open db connection
            connectionSql.Open();

            readerSql = cmdSql.ExecuteReader();

            z = 0;
            if (readerSql.HasRows == true)
            {
                while (readerSql.Read() == true)
                {

                    arrayWithBillsToUpdate[z] = readerSql["BillID"].ToString();
                    z++;

                }
            }

        }
        catch(SqlException SQLex)
        {
            SqlExceptionError(SQLex);
            success = false;
            return success;
        }
        finally
        {
            connectionSql.Close();
        }


        // Get OrderAgreementID of all bills and determine if any of them have tied to them an order that is active and not canceled or terminated.
        // If so remove them from array.
        m = 0;
        while (m < arrayWithBillsToUpdate.Length)
        {
            try
            {
                // Create a new command 
                cmdSql = new SqlCommand();
                cmdSql.Connection = connectionSql;
                cmdSql.CommandType = CommandType.Text;
                

                // Query
                queryStringSql = null;
                // The link is through CustomerID, so a bill is dropped when its customer has any
                // active, uncancelled, unterminated agreement, whichever agreement the bill came
                // from. Renew is not checked here.
                queryStringSql += @"SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement
                   WHERE Bill.BillID = @BillID
                   AND Bill.CustomerID = OrderAgreement.CustomerID 
                   AND OrderAgreement.Active = 'True' 
                   AND OrderAgreement.Canceled = 'False' 
                   AND OrderAgreement.Terminated = 'False'";

                // Query. 
                cmdSql.CommandText = string.Format(queryStringSql, Name);
                cmdSql.Parameters.AddWithValue("@BillID", arrayWithBillsToUpdate[m]);

                // Open db connection
                connectionSql.Open();

                readerSql = cmdSql.ExecuteReader();

                string OrderAgreementID = "";
                if (readerSql.HasRows == true)
                {
                    while (readerSql.Read() == true)
                    {
                        OrderAgreementID = readerSql["OrderAgreementID"].ToString();

                        arrayWithBillsToUpdate[m] = "";
                    }
                }
            }
            catch(SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                success = false;
                return success;
            }
            finally
            {
                connectionSql.Close();
            }

            m++;
        } // end while


        // Compare each remaining bill's date with the agreement end date and cancel date

        DateTime currentDateTime = DateTime.Now;
        DateTime currentDate = DateTime.Now;
        DateTime tmp = DateTime.Now;
        DateTime tmpCurrentDate = DateTime.Now;

        for (int y = 0; y < arrayWithBillsToUpdate.Length; y++)
        {
            if (string.IsNullOrEmpty(arrayWithBillsToUpdate[y]))
            {
                continue;
            }

            try
            {
                // Create a new command 
                cmdSql = new SqlCommand();
                cmdSql.Connection = connectionSql;
                cmdSql.CommandType = CommandType.Text;


                // Query
                queryStringSql = null;
                // Any bill still in the array here belongs to a customer whose active,
                // unterminated agreements all have Canceled other than 'False'. If the customer
                // has no such rows, the loop body never runs and the bill stays a last bill.
                queryStringSql += @"SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement 
                   WHERE Bill.BillID = @BillID
                   AND Bill.CustomerID = OrderAgreement.CustomerID 
                   AND OrderAgreement.Active = 'True' 
                   AND OrderAgreement.Terminated = 'False'";

                // Query. 
                cmdSql.CommandText = string.Format(queryStringSql, Name);
                cmdSql.Parameters.AddWithValue("@BillID", arrayWithBillsToUpdate[y]);

                // Open db connection
                connectionSql.Open();

                readerSql = cmdSql.ExecuteReader();

                if (readerSql.HasRows == true)
                {
                    // Read runs before the emptiness test, so once a row drops the bill, one more
                    // row is consumed and the loop ends. Remaining rows are not read.
                    while (readerSql.Read() == true && arrayWithBillsToUpdate[y] != "")
                    {
                        // Determine the date in which the contract ends
                        currentDateTime = Convert.ToDateTime(readerSql["StartDate"].ToString());
                        currentDate = currentDateTime.AddMonths(Convert.ToInt16(readerSql["Length"].ToString()));

                        // CancelDate and CancelTime must hold convertible values. A DBNull reads
                        // as an empty string, which Convert.ToDateTime rejects with a
                        // FormatException that the SqlException catch does not handle.
                        tmp = Convert.ToDateTime(readerSql["CancelDate"].ToString());
                        // The cancel period ends CancelTime months after CancelDate. For example,
                        // CancelDate 10 months after StartDate with CancelTime 3 ends 13 months
                        // after StartDate.
                        tmpCurrentDate = tmp.AddMonths(Convert.ToInt16(readerSql["CancelTime"].ToString()));

                        {
                            // If the bill date is earlier than the contract end date then the bill is not a Last Bill.
                            if (Convert.ToDateTime(readerSql["BillDate"].ToString()) < currentDate)
                            {
                                // Together, the two tests keep a bill only when BillDate is on or
                                // after both the agreement end and the cancel-period end. For
                                // example, with Length 12 and the cancel period ending at month
                                // 13, a BillDate at month 12 is dropped by the second test, and
                                // one at month 13 is kept.
                                arrayWithBillsToUpdate[y] = "";
                            }
                            // If the cancel period ends after the bill date the bill is not a Last Bill either.
                            if (Convert.ToDateTime(readerSql["BillDate"].ToString()) >= currentDate && tmpCurrentDate > Convert.ToDateTime(readerSql["BillDate"].ToString()))
                            {
                                // This runs only when BillDate has reached the agreement end, so a
                                // bill dated inside a notice period that outlasts the agreement is
                                // still not a last bill.
                                arrayWithBillsToUpdate[y] = "";
                            }
                        }
                    }
                }
            }
            catch(SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                success = false;
                return success;
            }
            finally
            {
                connectionSql.Close();
            }

        }


        // Anything left in arrayWithBillsToUpdate is now a last bill.

        // Finally update the last bills
        DateTime currentDateTimeUpdate = DateTime.Now;
        for (int a = 0; a < arrayWithBillsToUpdate.Length; a++)
        {
            if (!string.IsNullOrEmpty(arrayWithBillsToUpdate[a]))
            {
                try
                {
                    // Create a new command 
                    cmdSql = new SqlCommand();
                    cmdSql.Connection = connectionSql;
                    cmdSql.CommandType = CommandType.Text;


                    // Update last bills to true
                    queryStringSql = "";
                    // The extra LastBill = 'False' condition leaves already-flagged bills and
                    // their DateModified untouched. InsertLogEntry below still runs for each kept
                    // bill, since executeResultUpdate is not checked.
                    str = new string[] { "UPDATE Bill SET LastBill = 'True', DateModified = '", ConvertToSqlDateTime(currentDateTimeUpdate), "', UserModified = @UserModified WHERE BillID = @BillID", " AND LastBill = 'False'" };
                    queryStringSql = string.Concat(str);

                    // Query. 
                    cmdSql.CommandText = string.Format(queryStringSql, Name);
                    cmdSql.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    cmdSql.Parameters.AddWithValue("@BillID", arrayWithBillsToUpdate[a]);

                    // Open db connection
                    connectionSql.Open();

                    // Insert changes for update
                    int executeResultUpdate = cmdSql.ExecuteNonQuery();
                }
                catch(SqlException SQLex)
                {
                    SqlExceptionError(SQLex);
                    success = false;
                    return success;
                }
                finally
                {
                    connectionSql.Close();
                }

                // Insert into log
                InsertLogEntry(SqlTransactionType.Update, "Bill", arrayWithBillsToUpdate[a]);
            }
        }


        // success is true here, because every failure path has already returned false.
        return success;
    }

    /// <summary>
    /// Returns one figure for a bill by building its full cost array and indexing it with type.
    /// </summary>
    double GetBillAmount(string billID, short type)
    {
        double[] arrayWithCost = GetBillAmountArray(billID, type);

        // type serves both as the selector passed to GetBillAmountArray and as the index, so it
        // must be within the bounds of the returned array, or an IndexOutOfRangeException is
        // thrown.
        return arrayWithCost[type];
    }
}
}

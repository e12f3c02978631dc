/*
 * Flags unbilled bills as a customer's last bill by setting Bill.LastBill, and reads one bill
 * amount by type. Both update routines follow the same pipeline: count the candidate bills, size a
 * string array from that count, load their BillIDs, blank out IDs that fail agreement checks, then
 * update and log each ID still present. Every query reuses one connection that is opened just
 * before the query and closed in its finally block. The older routine reaches agreements through
 * AgreementPost rows, while the newer one matches agreements on CustomerID and also weighs the
 * cancellation notice period.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Principal;
using Ekonomi;
using System.Data;

namespace Ekonomi
{
    public partial class Comments : Form
    {
        /// <summary>
        /// Returns false when a query throws a SqlException, when no candidate bill exists, or when
        /// a candidate's CustomerID cannot be read, and true once the update loop finishes. No bill
        /// is changed before the last loop, so an early return leaves the database untouched.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // Never reassigned, so the KeepBilling comparison further down tests for KeepBilling
            // being true.
            var success = true;
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            int itemCount = 0;

            try
            {
                SqlCommand command3 = new SqlCommand();
                command3.Connection = connection;
                command3.CommandType = CommandType.Text;
                string commandString3 = "";
                // Counts join rows, not distinct bills, with the same WHERE clause as the ID query
                // below, so the count matches the number of IDs that query returns. A bill linked
                // through two matching AgreementPost rows is counted twice and later listed twice.
                commandString3 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The text has no {0} placeholder, so string.Format returns it unchanged and Name
                // is not used.
                command3.CommandText = string.Format(commandString3, Name);

                // Each block has to open the connection again because the previous block's finally
                // closed it. Calling Open on an already open SqlConnection throws.
                connection.Open();

                SqlDataReader reader4 = command3.ExecuteReader();

                if (reader4.HasRows)
                {

                    reader4.Read();
                    // The COUNT value is converted through its string form.
                    itemCount = Convert.ToInt32(reader4["COUNT"].ToString());

                }


            }
            catch (SqlException objException)
            {

                SqlExceptionError(objException);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // An empty result gives the same false as a failed query, so a caller cannot tell the
            // two apart.
            if (itemCount == 0)
            {

                return false;
            }


            // One slot per counted row. An empty string marks a slot as dropped, and every later
            // loop skips such slots.
            string[] billIDArray = new string[itemCount];

            // Pre-filling with empty strings makes any slot the reader does not reach count as
            // dropped.
            for (int j = 0, loopTo = billIDArray.Length - 1; j <= loopTo; j++)
                billIDArray[j] = "";


            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandString = "";
                commandString = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                command.CommandText = string.Format(commandString, Name);

                connection.Open();

                SqlDataReader reader = command.ExecuteReader();
                // itemCount is reused here as the write index into billIDArray.
                itemCount = 0;

                if (reader.HasRows)
                {

                    while (reader.Read())
                    {
                        billIDArray[itemCount] = reader["BillID"].ToString();
                        itemCount += 1;

                    }
                }


            }
            catch (SqlException objException)
            {

                SqlExceptionError(objException);
                return false;
            }
            finally
            {
                connection.Close();
            }

            int i;
            // A bill is dropped as soon as its agreement has any active, renewing, uncancelled, unterminated
            // row.
            for (i = 0; i <= billIDArray.Length - 1; i++)
            {

                // The check follows AgreementPost links from this bill, regardless of the Active
                // flag on the post itself.
                try
                {
                    SqlCommand command2 = new SqlCommand();
                    command2.Connection = connection;
                    command2.CommandType = CommandType.Text;
                    string commandString2 = "";
                    commandString2 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    command2.CommandText = string.Format(commandString2, Name);
                    command2.Parameters.AddWithValue("@BillID", billIDArray[i]);
                    connection.Open();
                    SqlDataReader reader2 = command2.ExecuteReader();
                    string answerString = "";
                    var answerBool = true;

                    // Any returned row blanks the slot, so a single matching agreement is enough.
                    // Later rows only blank it again.
                    if (reader2.HasRows)
                    {

                        while (reader2.Read())
                        {

                            answerString = reader2["OrderAgreementID"].ToString();
                            billIDArray[i] = "";

                        }
                    }


                }
                catch (SqlException objException)
                {

                    SqlExceptionError(objException);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            // currentDateTime starts as the current time but is overwritten with each agreement's
            // StartDate before it is used.
            var currentDateTime = DateTime.Now;
            DateTime finalEndDate;
            string customerIDString = "";

            for (int k = 0, loopTo1 = billIDArray.Length - 1; k <= loopTo1; k++)
            {
                // Only bills that survived the renewal check are looked up here.
                if (!string.IsNullOrEmpty(billIDArray[k]))
                {
                    try
                    {
                        SqlCommand command4 = new SqlCommand();
                        command4.Connection = connection;
                        command4.CommandType = CommandType.Text;
                        string commandString4 = "";
                        // The customer is needed because the next query checks every agreement the
                        // customer has, not only those linked to this bill.
                        commandString4 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        command4.CommandText = string.Format(commandString4, Name);
                        command4.Parameters.AddWithValue("@BillID", billIDArray[k]);
                        connection.Open();
                        SqlDataReader reader3 = command4.ExecuteReader();

                        if (reader3.HasRows)
                        {

                            reader3.Read();
                            customerIDString = reader3["CustomerID"].ToString();
                        }
                        else
                        {
                            // A bill row that cannot be found stops the whole run before any bill
                            // is marked.
                            _ = MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }


                    }
                    catch (SqlException objException)
                    {

                        SqlExceptionError(objException);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }

                    try
                    {
                        SqlCommand command6 = new SqlCommand();
                        command6.Connection = connection;
                        command6.CommandType = CommandType.Text;
                        string commandString6 = "";
                        // Includes the customer's agreements that are unrelated to this bill
                        // through AgreementPost, so any one of them can keep the bill from being
                        // marked.
                        commandString6 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        command6.CommandText = string.Format(commandString6, Name);
                        command6.Parameters.AddWithValue("@CustomerID", customerIDString);
                        connection.Open();
                        SqlDataReader reader5 = command6.ExecuteReader();

                        if (reader5.HasRows)
                        {

                            while (reader5.Read())
                            {

                                currentDateTime = Convert.ToDateTime(reader5["StartDate"].ToString());
                                // The agreement ends Length months after StartDate. For example, a
                                // start in month 1 with Length 12 ends in month 13. AddMonths
                                // clamps the day to the length of the target month. A Length
                                // outside the Int16 range throws OverflowException, which the
                                // SqlException handler does not catch.
                                finalEndDate = currentDateTime.AddMonths(Convert.ToInt16(reader5["Length"].ToString()));

                                // The bill is dropped if its customer has any agreement whose
                                // BillDate is before that agreement's end, or any agreement with
                                // KeepBilling set.
                                if (Convert.ToDateTime(reader5["BillDate"].ToString()) < finalEndDate || Convert.ToBoolean(reader5["KeepBilling"].ToString()) == success)
                                {
                                    billIDArray[k] = "";
                                }
                            }
                        }


                    }
                    catch (SqlException objException)
                    {

                        SqlExceptionError(objException);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }

            }

            // One timestamp is taken once and shared by every update in the loop.
            var dateModified = DateTime.Now;

            for (int l = 0, loopTo2 = billIDArray.Length - 1; l <= loopTo2; l++)
            {
                if (!string.IsNullOrEmpty(billIDArray[l]))
                {

                    try
                    {
                        SqlCommand command5 = new SqlCommand();
                        command5.Connection = connection;
                        command5.CommandType = CommandType.Text;
                        string commandString5 = "";
                        // This UPDATE has no LastBill condition, so a bill that is already marked
                        // gets new DateModified and UserModified values.
                        commandString5 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        command5.CommandText = string.Format(commandString5, Name);
                        command5.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                        command5.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        command5.Parameters.AddWithValue("@BillID", billIDArray[l]);
                        connection.Open();
                        _ = command5.ExecuteNonQuery();


                    }
                    catch (SqlException objException)
                    {

                        SqlExceptionError(objException);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }

                    // The log entry is written after the connection closes, and only when the
                    // UPDATE did not throw.
                    _ = InsertLogEntry(SqlTransactionType.Update, "Bill", billIDArray[l]);
                }

            }

            return true;
        }

        /// <summary>
        /// Updates all bills to be the last bill. Includes all bills eligible in Customer database.
        /// </summary>
        private bool NewUpdateLastBills()
        {

            new SqlConnection();
            string[] billArray;

            // Bills are selected from the Bill table alone, so unlike the older routine each bill
            // is counted and listed once.
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            int itemCount = 0;

            try
            {
                SqlCommand command3 = new SqlCommand();
                command3.Connection = connection;
                command3.CommandType = CommandType.Text;
                string commandString3 = "";
                // The candidates are active, unbilled, unterminated bills that are not in
                // collection. The same WHERE clause is used in the ID query, so the count sizes
                // the array to fit.
                commandString3 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                command3.CommandText = string.Format(commandString3, Name);

                connection.Open();

                SqlDataReader reader3 = command3.ExecuteReader();

                if (reader3.HasRows)
                {

                    reader3.Read();
                    itemCount = Convert.ToInt32(reader3["COUNT"].ToString());

                }


            }
            catch (SqlException objException)
            {

                SqlExceptionError(objException);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // Returns false when no bill qualifies, which is the same result as a query failure.
            if (itemCount == 0)
            {

                return false;
            }

            // Make array for total amount of bills
            billArray = new string[itemCount];

            for (int j = 0, loopTo = billArray.Length - 1; j <= loopTo; j++)
                billArray[j] = "";

            // Fetch the Bill ID for all the bills in the Bill database
            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = CommandType.Text;
                string commandString2 = "";
                commandString2 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                command2.CommandText = string.Format(commandString2, Name);

                connection.Open();

                SqlDataReader reader2 = command2.ExecuteReader();
                // itemCount is reset to serve as the write index for the IDs being read.
                itemCount = 0;

                if (reader2.HasRows)
                {

                    while (reader2.Read())
                    {
                        billArray[itemCount] = reader2["BillID"].ToString();
                        itemCount += 1;

                    }
                }


            }
            catch (SqlException objException)
            {

                SqlExceptionError(objException);
                return false;
            }
            finally
            {
                connection.Close();
            }

            int i;

            // Compare all bills to existing agreements
            // Remove bills whose customer still has an active agreement that is not canceled
            for (i = 0; i <= billArray.Length - 1; i++)
            {

                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string commandString = "";
                    // Agreements are matched on the bill's CustomerID. One active, uncanceled,
                    // unterminated agreement for the customer removes the bill, even if that
                    // agreement is unrelated to the bill.
                    commandString = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    command.CommandText = string.Format(commandString, Name);
                    command.Parameters.AddWithValue("@BillID", billArray[i]);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    string answerString = "";
                    bool answerBool = true;
                    if (reader.HasRows)
                    {

                        while (reader.Read())
                        {

                            answerString = reader["OrderAgreementID"].ToString();
                            billArray[i] = "";

                        }
                    }




                }
                catch (SqlException objException)
                {

                    SqlExceptionError(objException);
                    return false;
                }
                finally
                {
                    connection.Close();
                }

            }

            // These locals are overwritten on every row read below, so their initial values are
            // never used in a comparison.
            var currentDateTime = DateTime.Now;
            var finalEndDate = DateTime.Now;
            var cancelEndDate = DateTime.Now;

            for (i = 0; i <= billArray.Length - 1; i++)
            {
                if (!string.IsNullOrEmpty(billArray[i]))
                {

                    try
                    {
                        // Compile all the agreements
                        SqlCommand command7 = new SqlCommand();
                        command7.Connection = connection;
                        command7.CommandType = CommandType.Text;
                        string commandString7 = "";
                        // For a bill still listed, none of these active, unterminated agreements
                        // passed the previous step's Canceled = 'False' filter. Each remaining row
                        // is tested for both the contract end and the notice end.
                        commandString7 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        command7.CommandText = string.Format(commandString7, Name);
                        command7.Parameters.AddWithValue("@BillID", billArray[i]);

                        connection.Open();

                        SqlDataReader reader5 = command7.ExecuteReader();

                        if (reader5.HasRows)
                        {

                            // The loop stops reading as soon as the slot is blanked, because
                            // further rows cannot bring the bill back.
                            while (reader5.Read() && billArray[i] != "")
                            {

                                currentDateTime = Convert.ToDateTime(reader5["StartDate"].ToString());
                                // The contract end is StartDate plus Length months. A start in
                                // month 1 with Length 12 gives an end in month 13.
                                finalEndDate = currentDateTime.AddMonths(Convert.ToInt16(reader5["Length"].ToString()));

                                // The notice end is CancelDate plus CancelTime months. A NULL
                                // CancelDate gives an empty string, which Convert.ToDateTime
                                // rejects with a FormatException that is not a SqlException.
                                cancelEndDate = Convert.ToDateTime(reader5["CancelDate"].ToString()).AddMonths(Convert.ToInt16(reader5["CancelTime"].ToString()));


                                // A bill dated before the contract end still falls within the
                                // agreement term, so it is not the last one.
                                if (Convert.ToDateTime(reader5["BillDate"].ToString()) < finalEndDate)
                                {
                                    billArray[i] = "";
                                }
                                else
                                if (Convert.ToDateTime(reader5["BillDate"].ToString()) >= finalEndDate && cancelEndDate > Convert.ToDateTime(reader5["BillDate"].ToString()))
                                {
                                    billArray[i] = "";
                                }



                            }
                        }


                    }
                    catch (SqlException objException)
                    {

                        SqlExceptionError(objException);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }

            }

            // Mark the remaining bills as last bill
            var dateModified = DateTime.Now;

            // Every slot still holding an ID passed every check for every agreement row that was
            // read.
            for (i = 0; i <= billArray.Length - 1; i++)
            {
                if (!string.IsNullOrEmpty(billArray[i]))
                {

                    try
                    {
                        SqlCommand command6 = new SqlCommand();
                        command6.Connection = connection;
                        command6.CommandType = CommandType.Text;
                        string commandString6 = "";
                        // The LastBill = 'False' condition leaves bills that are already marked
                        // unchanged, although InsertLogEntry below is still called for them.
                        commandString6 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        command6.CommandText = string.Format(commandString6, Name);
                        command6.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                        command6.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        command6.Parameters.AddWithValue("@BillID", billArray[i]);
                        connection.Open();
                        _ = command6.ExecuteNonQuery();

                    }
                    catch (SqlException objException)
                    {

                        SqlExceptionError(objException);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }

                    // The log call runs after the connection is closed and is skipped if the
                    // UPDATE threw.
                    _ = InsertLogEntry(SqlTransactionType.Update, "Bill", billArray[i]);
                }

            }

            return true;

        }

        /// <summary>
        /// Passes the same type value to GetBillAmountArray as an argument and uses it as the index
        /// into the returned array.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
    }
}

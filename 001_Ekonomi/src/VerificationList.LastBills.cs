/*
 * Flags unbilled bills as last bills in two variants that share one shape. Each counts the
 * candidate bills and reads their IDs into an array of that size. It then blanks out IDs whose
 * agreements still require billing, sets LastBill on every ID left, and logs each update. An empty
 * string in the array marks an excluded bill, so each later pass skips empty entries. Each query
 * opens and closes the same connection from ConnectToDatabase, and any SqlException goes to
 * SqlExceptionError and ends the method with false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class VerificationList : Form
    {
        /// <summary>
        /// Walks the bills that are active and unbilled and tied through AgreementPost to an
        /// active, unterminated agreement that is canceled or not renewing and has KeepBilling off.
        /// Returns false when no such bill exists or a query fails, and true otherwise, even if no
        /// bill ends up flagged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OLD_UpdateLastBills()
        {
            // The one connection is opened before each command and closed in each finally block,
            // so no two queries share an open session.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            int billCount = 0;
            try
            {
                SqlCommand countCommand = new SqlCommand();
                countCommand.Connection = connection;
                countCommand.CommandType = CommandType.Text;
                // Must keep the same filters as the ID query below, since this count sets the size
                // of the array those IDs are written into.
                countCommand.CommandText = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                connection.Open();
                SqlDataReader countReader = countCommand.ExecuteReader();
                if (countReader.HasRows)
                {
                    countReader.Read();
                    // COUNT always returns one row, and its value is read through its string form.
                    billCount = Convert.ToInt32(countReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // No candidates means there is nothing to flag, and this is reported with false just
            // like a failed query.
            if (billCount == 0)
            {
                return false;
            }

            // Pre-filling with empty strings makes any slot that is never filled count as excluded
            // in the passes that follow.
            string[] billIDs = new string[billCount];
            for (int index = 0; index < billIDs.Length; index++)
            {
                billIDs[index] = "";
            }

            try
            {
                SqlCommand billCommand = new SqlCommand();
                billCommand.Connection = connection;
                billCommand.CommandType = CommandType.Text;
                billCommand.CommandText = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                connection.Open();
                SqlDataReader billReader = billCommand.ExecuteReader();
                // billIndex fills the array in the order the rows come back.
                int billIndex = 0;
                if (billReader.HasRows)
                {
                    while (billReader.Read())
                    {
                        billIDs[billIndex] = billReader["BillID"].ToString();
                        billIndex++;
                    }
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // First exclusion pass, with one query per array slot, including slots that are still
            // empty.
            for (int index = 0; index < billIDs.Length; index++)
            {
                try
                {
                    SqlCommand agreementCommand = new SqlCommand();
                    agreementCommand.Connection = connection;
                    agreementCommand.CommandType = CommandType.Text;
                    // Unlike the candidate query, this matches renewing agreements that are not canceled.
                    // Finding such an agreement means the bill is not a last bill.
                    agreementCommand.CommandText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    agreementCommand.Parameters.AddWithValue("@BillID", billIDs[index]);
                    connection.Open();
                    SqlDataReader agreementReader = agreementCommand.ExecuteReader();
                    if (agreementReader.HasRows)
                    {
                        while (agreementReader.Read())
                        {
                            // Any active, renewing, uncanceled, unterminated agreement linked to the bill
                            // excludes it. The loop only writes the same empty value on each row.
                            billIDs[index] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            // customerID is overwritten for each remaining bill before the agreement query below
            // uses it.
            string customerID = "";
            for (int index = 0; index < billIDs.Length; index++)
            {
                // Bills cleared by the previous pass get no further queries.
                if (string.IsNullOrEmpty(billIDs[index]))
                {
                    continue;
                }

                try
                {
                    SqlCommand customerCommand = new SqlCommand();
                    customerCommand.Connection = connection;
                    customerCommand.CommandType = CommandType.Text;
                    customerCommand.CommandText = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                    customerCommand.Parameters.AddWithValue("@BillID", billIDs[index]);
                    connection.Open();
                    SqlDataReader customerReader = customerCommand.ExecuteReader();
                    // A bill ID with no Bill row stops the whole method with a message box and
                    // false. Bills later in the array are then left unflagged.
                    if (!customerReader.HasRows)
                    {
                        MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return false;
                    }
                    customerReader.Read();
                    customerID = customerReader["CustomerID"].ToString();
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    connection.Close();
                }

                try
                {
                    SqlCommand agreementCommand = new SqlCommand();
                    agreementCommand.Connection = connection;
                    agreementCommand.CommandType = CommandType.Text;
                    // Looks at all of the customer's active, unterminated agreements, not only the
                    // ones linked to this bill.
                    agreementCommand.CommandText = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                    agreementCommand.Parameters.AddWithValue("@CustomerID", customerID);
                    connection.Open();
                    SqlDataReader agreementReader = agreementCommand.ExecuteReader();
                    if (agreementReader.HasRows)
                    {
                        while (agreementReader.Read())
                        {
                            // An agreement runs until StartDate plus Length months. With a Length
                            // of 12 and a start in month 1 the end is month 13, so a BillDate in
                            // month 6 falls before it and the bill is cleared. Any agreement with
                            // KeepBilling set also clears it. Only SqlException is caught, so a
                            // value that fails to parse leaves the method as an exception.
                            DateTime startDate = Convert.ToDateTime(agreementReader["StartDate"].ToString());
                            DateTime endDate = startDate.AddMonths((int)Convert.ToInt16(agreementReader["Length"].ToString()));
                            if (Convert.ToDateTime(agreementReader["BillDate"].ToString()) < endDate || Convert.ToBoolean(agreementReader["KeepBilling"].ToString()))
                            {
                                billIDs[index] = "";
                            }
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            // Taken once, so every bill flagged in this run carries the same DateModified.
            DateTime modifiedDate = DateTime.Now;
            for (int index = 0; index < billIDs.Length; index++)
            {
                if (string.IsNullOrEmpty(billIDs[index]))
                {
                    continue;
                }

                try
                {
                    SqlCommand updateCommand = new SqlCommand();
                    updateCommand.Connection = connection;
                    updateCommand.CommandType = CommandType.Text;
                    // Sets LastBill and stamps the change with the time above and the logged-in
                    // user's name.
                    updateCommand.CommandText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                    updateCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(modifiedDate));
                    updateCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                    updateCommand.Parameters.AddWithValue("@BillID", billIDs[index]);
                    connection.Open();
                    updateCommand.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
                // Logged only after the update ran without an SqlException and the connection was
                // closed. Updates made before a later failure are kept, since no transaction wraps
                // them.
                this.InsertLogEntry(VerificationList.SqlTransactionType.Update, "Bill", billIDs[index]);
            }
            // True means all passes finished, not that any bill was flagged.
            return true;
        }

        /// <summary>
        /// Same pass structure as above, but candidates come straight from Bill: active, unbilled,
        /// unterminated and not Collect. Agreements are found through the bill's CustomerID instead
        /// of through AgreementPost.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool NewUpdateLastBills()
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            int billCount = 0;
            try
            {
                SqlCommand countCommand = new SqlCommand();
                countCommand.Connection = connection;
                countCommand.CommandType = CommandType.Text;
                // Must match the ID query's filters, because this count sets the size of the array
                // those IDs are written into.
                countCommand.CommandText = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                connection.Open();
                SqlDataReader countReader = countCommand.ExecuteReader();
                if (countReader.HasRows)
                {
                    countReader.Read();
                    billCount = Convert.ToInt32(countReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // Returns false when no bill qualifies.
            if (billCount == 0)
            {
                return false;
            }

            string[] billIDs = new string[billCount];
            for (int index = 0; index < billIDs.Length; index++)
            {
                billIDs[index] = "";
            }

            try
            {
                SqlCommand billCommand = new SqlCommand();
                billCommand.Connection = connection;
                billCommand.CommandType = CommandType.Text;
                billCommand.CommandText = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                connection.Open();
                SqlDataReader billReader = billCommand.ExecuteReader();
                int billIndex = 0;
                if (billReader.HasRows)
                {
                    while (billReader.Read())
                    {
                        billIDs[billIndex] = billReader["BillID"].ToString();
                        billIndex++;
                    }
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                connection.Close();
            }

            for (int index = 0; index < billIDs.Length; index++)
            {
                try
                {
                    SqlCommand agreementCommand = new SqlCommand();
                    agreementCommand.Connection = connection;
                    agreementCommand.CommandType = CommandType.Text;
                    // Any active, uncanceled, unterminated agreement of the bill's customer clears
                    // the bill, whether or not it renews.
                    agreementCommand.CommandText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    agreementCommand.Parameters.AddWithValue("@BillID", billIDs[index]);
                    connection.Open();
                    SqlDataReader agreementReader = agreementCommand.ExecuteReader();
                    if (agreementReader.HasRows)
                    {
                        while (agreementReader.Read())
                        {
                            billIDs[index] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            // Bills reaching this pass have no active, unterminated agreement left that is
            // uncanceled. The rows read here are therefore canceled agreements, or there are none
            // at all.
            for (int index = 0; index < billIDs.Length; index++)
            {
                if (string.IsNullOrEmpty(billIDs[index]))
                {
                    continue;
                }

                try
                {
                    SqlCommand agreementCommand = new SqlCommand();
                    agreementCommand.Connection = connection;
                    agreementCommand.CommandType = CommandType.Text;
                    agreementCommand.CommandText = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                    agreementCommand.Parameters.AddWithValue("@BillID", billIDs[index]);
                    connection.Open();
                    SqlDataReader agreementReader = agreementCommand.ExecuteReader();
                    if (agreementReader.HasRows)
                    {
                        // Reading stops at the first agreement that clears the bill, so later rows
                        // cannot bring it back. A customer with no matching agreement leaves the
                        // bill in place, and it is flagged.
                        while (agreementReader.Read() && billIDs[index] != "")
                        {
                            DateTime startDate = Convert.ToDateTime(agreementReader["StartDate"].ToString());
                            DateTime endDate = startDate.AddMonths((int)Convert.ToInt16(agreementReader["Length"].ToString()));
                            // CancelDate and CancelTime are parsed on every row, so each agreement
                            // read here needs both to hold parseable values.
                            DateTime cancelDate = Convert.ToDateTime(agreementReader["CancelDate"].ToString());
                            DateTime cancelEndDate = cancelDate.AddMonths((int)Convert.ToInt16(agreementReader["CancelTime"].ToString()));
                            // Before the agreement's end the bill cannot be the last one. With a
                            // start in month 1 and a Length of 6 the end is month 7, so a bill
                            // dated month 5 is cleared.
                            if (Convert.ToDateTime(agreementReader["BillDate"].ToString()) < endDate)
                            {
                                billIDs[index] = "";
                            }
                            // The bill is held back while the cancellation period runs past its
                            // bill date. For example, with a Length of 12 months, a cancel
                            // date in month 10 and a CancelTime of 3, the cancellation ends in
                            // month 13. That is after a bill in month 12, so this is not yet the last bill.
                            if (Convert.ToDateTime(agreementReader["BillDate"].ToString()) >= endDate && cancelEndDate > Convert.ToDateTime(agreementReader["BillDate"].ToString()))
                            {
                                billIDs[index] = "";
                            }
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            // One timestamp is shared by every update in this run.
            DateTime modifiedDate = DateTime.Now;
            for (int index = 0; index < billIDs.Length; index++)
            {
                if (string.IsNullOrEmpty(billIDs[index]))
                {
                    continue;
                }

                try
                {
                    SqlCommand updateCommand = new SqlCommand();
                    updateCommand.Connection = connection;
                    updateCommand.CommandType = CommandType.Text;
                    // The LastBill = 'False' condition leaves bills that are already flagged
                    // unchanged, so their DateModified and UserModified keep their earlier values.
                    updateCommand.CommandText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                    updateCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(modifiedDate));
                    updateCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                    updateCommand.Parameters.AddWithValue("@BillID", billIDs[index]);
                    connection.Open();
                    updateCommand.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
                // The log entry is written for every bill that reached the update, including those
                // the WHERE clause left untouched.
                this.InsertLogEntry(VerificationList.SqlTransactionType.Update, "Bill", billIDs[index]);
            }
            return true;
        }

        /// <summary>
        /// type is passed to GetBillAmountArray and also used as the index into the array it
        /// returns, so it must be a valid index into that array.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return this.GetBillAmountArray(billID, type)[(int)type];
        }
    }
}

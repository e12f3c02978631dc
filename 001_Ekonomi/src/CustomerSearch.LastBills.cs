/*
 * Marks unbilled bills as a customer's last bill when no ongoing agreement calls for further
 * billing. Both update methods use one connection, opened before and closed after each query, and
 * follow the same steps: count the candidate bills, read their IDs into an array sized by that
 * count, blank out entries that later queries rule out, then run an UPDATE and a log entry for
 * each remaining non-empty ID. The ID array is the shared state between the steps, and an empty
 * string in it means skip. The two methods differ in which bills qualify and in how agreements
 * rule a bill out. A small helper at the end picks one amount out of a bill's amount array by type
 * index.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerSearch
    {
        /// <summary>
        /// Candidates are active, unbilled bills linked through AgreementPost to an active,
        /// unterminated agreement without KeepBilling that is canceled or not renewing. Returns
        /// false when there are no candidates, when the CustomerID lookup finds nothing, or on any
        /// SqlException; otherwise it updates the survivors and returns true.
        /// </summary>
        bool OLD_UpdateLastBills()
        {
            bool boolOK = true;
            SqlConnection sqlConnection1 = new SqlConnection();
            // Every query below reuses this one connection, and each step opens it and closes it
            // in its finally block. SqlConnection.Open throws if the connection is already open,
            // so each step must close it before the next step starts.
            SqlConnection mySqlConnection = ConnectToDatabase(databaseConnection2);

            int numBills = 0;

            // Count the number of rows
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                mySqlCommand.CommandType = CommandType.Text;

                string cmdText = "";

                // The count runs over the same join as the ID query below, so it counts one row
                // per matching AgreementPost. A bill linked through two posts counts twice, and
                // both queries agree on that total.
                cmdText = @"SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                // The text has no format placeholders, so String.Format returns it unchanged.
                mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                mySqlConnection.Open();
                SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

                if (mySqlDataReader.HasRows)
                {
                    mySqlDataReader.Read();
                    // COUNT always yields one row, so HasRows holds here. The value is read as a
                    // string and then converted to an int.
                    numBills = Convert.ToInt32(mySqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                boolOK = false;
                return boolOK;
            }
            finally
            {
                mySqlConnection.Close();
            }

            // No candidates returns false, the same result as a database error. The caller can't
            // tell the two cases apart from the return value.
            if (numBills == 0) // When there is no bills
                return false;

            // Setup array
            string[] billListNow = new string[numBills];
            // Every slot starts as the empty skip marker, so a slot the ID query leaves unfilled
            // is never updated.
            for (int i = 0; i < billListNow.Length; i++)
            {
                billListNow[i] = "";
            }

            // Get the BillID
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                mySqlCommand.CommandType = CommandType.Text;

                string cmdText = "";

                cmdText = @"SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                mySqlConnection.Open();
                SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

                // numBills is reused as the write index. The array length comes from the earlier
                // count, so this loop assumes no matching row was added between the two queries.
                // An extra row would index past the end and throw IndexOutOfRangeException, which
                // the SqlException handler below does not catch.
                numBills = 0;

                if (mySqlDataReader.HasRows)
                {
                    while (mySqlDataReader.Read())
                    {
                        billListNow[numBills] = mySqlDataReader["BillID"].ToString();
                        numBills++;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                boolOK = false;
                try
                {
                    return boolOK;
                }
                finally
                {
                    mySqlConnection.Close();
                }
            }
            finally
            {
                mySqlConnection.Close();
            }

            // Check that the customer doesn't have any agreements - REMOVE FROM billListNow
            for (int i = 0; i < billListNow.Length; i++)
            {
                // The query runs once per slot. Any returned row blanks that slot, whatever
                // agreement ID it carries.
                try
                {
                    SqlCommand mySqlCommand = new SqlCommand();
                    mySqlCommand.Connection = mySqlConnection;
                    mySqlCommand.CommandType = CommandType.Text;

                    string cmdText = "";

                    // Any active, renewing, uncancelled, unterminated agreement linked to this bill through
                    // AgreementPost clears the bill.
                    cmdText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

                    mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                    mySqlCommand.Parameters.AddWithValue("@BillID", billListNow[i]);
                    mySqlConnection.Open();
                    SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

                    if (mySqlDataReader.HasRows)
                    {
                        while (mySqlDataReader.Read())
                        {
                            string orderAgreementID = mySqlDataReader["OrderAgreementID"].ToString();
                            billListNow[i] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    boolOK = false;
                    try
                    {
                        return boolOK;
                    }
                    finally
                    {
                        mySqlConnection.Close();
                    }
                }
                finally
                {
                    mySqlConnection.Close();
                }
            }

            // These dates are overwritten for each agreement row read below. The initial values
            // only matter if no rows come back.
            DateTime billDateToCompare = DateTime.Now;
            DateTime billAgreementDateToOrder1;
            DateTime billAgreementDateToOrder2 = DateTime.Now;
            string customerID = "";
            for (int i = 0; i < billListNow.Length; i++)
            {
                // Only bills that no renewing agreement cleared reach the lookups below.
                if (!(string.IsNullOrEmpty(billListNow[i])))
                {
                    // Get CustomerID based on BillID
                    try
                    {
                        SqlCommand mySqlCommand = new SqlCommand();
                        mySqlCommand.Connection = mySqlConnection;
                        mySqlCommand.CommandType = CommandType.Text;

                        string cmdText = "";

                        // A bill ID with no Bill row shows an error box and returns false. No
                        // UPDATE has run yet at this point, so no bill is changed in that case.
                        cmdText = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                        mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                        mySqlCommand.Parameters.AddWithValue("@BillID", billListNow[i]);
                        mySqlConnection.Open();
                        SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

                        if (mySqlDataReader.HasRows)
                        {
                            mySqlDataReader.Read();
                            customerID = mySqlDataReader["CustomerID"].ToString();
                        }
                        else
                        {
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        boolOK = false;
                        try
                        {
                            return boolOK;
                        }
                        finally
                        {
                            mySqlConnection.Close();
                        }
                    }
                    finally
                    {
                        mySqlConnection.Close();
                    }

                    // Get Agreement info
                    try
                    {
                        SqlCommand mySqlCommand = new SqlCommand();
                        mySqlCommand.Connection = mySqlConnection;
                        mySqlCommand.CommandType = CommandType.Text;

                        string cmdText = "";

                        // This query reads all of the customer's active, unterminated agreements,
                        // not only the one linked to the bill. The bill is dropped if any of them
                        // has KeepBilling true, or a BillDate before StartDate plus Length months.
                        // For example, StartDate 2020-03-01 with Length 6 gives 2020-09-01, so a
                        // BillDate of 2020-08-15 drops the bill. The date compared here is the
                        // agreement's own BillDate column.
                        cmdText = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

                        mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                        mySqlCommand.Parameters.AddWithValue("@CustomerID", customerID);
                        mySqlConnection.Open();
                        SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

                        if (mySqlDataReader.HasRows)
                        {
                            while (mySqlDataReader.Read())
                            {
                                // Every agreement

                                //Agreement Start
                                billDateToCompare = Convert.ToDateTime(mySqlDataReader["StartDate"].ToString());
                                // Agreement length
                                billAgreementDateToOrder1 = billDateToCompare.AddMonths(Convert.ToInt16(mySqlDataReader["Length"].ToString()));
                                //Agreement done
                                billAgreementDateToOrder2 = billAgreementDateToOrder1;

                                // Compare agreement date to bill created date
                                if (Convert.ToDateTime(mySqlDataReader["BillDate"].ToString()) < billAgreementDateToOrder1 || Convert.ToBoolean(mySqlDataReader["KeepBilling"].ToString()) == true)
                                {
                                    // BillDate < Agreement End Date
                                    // Is this bill created BEFORE the agreement was ending?

                                    // REMOVE FROM BILL LIST THAT WILL BE UPDATED
                                    // BILL WAS NOT CREATED AFTER AGREEMENT ENDING. CUSTOMER HAS MOVED TO OTHER AGREEMENT?
                                    billListNow[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        boolOK = false;
                        try
                        {
                            return boolOK;
                        }
                        finally
                        {
                            mySqlConnection.Close();
                        }
                    }
                    finally
                    {
                        mySqlConnection.Close();
                    }
                }
            }
            // A single timestamp is taken, so every bill updated in this run gets the same
            // DateModified.
            DateTime timeNow = DateTime.Now;

            // Update the last bill
            for (int i = 0; i < billListNow.Length; i++)
            {
                if (!(string.IsNullOrEmpty(billListNow[i])))
                {
                    try
                    {
                        // Prepare SQL Command
                        SqlCommand mySqlCommand = new SqlCommand();
                        mySqlCommand.Connection = mySqlConnection;
                        mySqlCommand.CommandType = CommandType.Text;

                        // Prepare SQL Text
                        string cmdText = "";

                        // This UPDATE sets LastBill whatever its current value. A bill that is
                        // already marked is modified again and logged again.
                        cmdText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";

                        mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                        mySqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                        // A null UserName is sent as DBNull, because AddWithValue would not send a
                        // null object as SQL NULL.
                        mySqlCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        mySqlCommand.Parameters.AddWithValue("@BillID", billListNow[i]);

                        // Update database
                        mySqlConnection.Open();
                        // The affected-row count is not checked. A BillID that matches no row
                        // still reaches the log entry below.
                        int k = mySqlCommand.ExecuteNonQuery();

                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        boolOK = false;
                        try
                        {
                            return boolOK;
                        }
                        finally
                        {
                            mySqlConnection.Close();
                        }
                    }
                    finally
                    {
                        mySqlConnection.Close();
                    }
                    // Logging happens only after the UPDATE succeeds, because every catch path
                    // returns before reaching this line.
                    InsertLogEntry(CustomerSearch.SqlTransactionType.Update, "Bill", billListNow[i]);
                }
            }

            // Every path that sets boolOK to false also returns at once, so when control reaches
            // here boolOK is still true.
            return boolOK;
        }

        /// <summary>
        /// Candidates are active bills that are not billed, terminated or in collection, chosen
        /// from the Bill table alone, with no agreement join. A bill is dropped if its customer has
        /// any active, uncancelled, unterminated agreement. The remaining bills are then checked
        /// against that customer's active agreements by date. Returns false when there are no
        /// candidates or on a SqlException, and true otherwise.
        /// </summary>
        bool NewUpdateLastBills()
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection mySqlConnection = ConnectToDatabase(databaseConnection2);

            int numBills = 0;

            // Count the number of rows
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                mySqlCommand.CommandType = CommandType.Text;

                string cmdText = "";

                // This count has no join, so it yields one row per bill, and the ID query below
                // reads exactly that set.
                cmdText = @"SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                mySqlConnection.Open();
                SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

                if (mySqlDataReader.HasRows)
                {
                    mySqlDataReader.Read();
                    numBills = Convert.ToInt32(mySqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                mySqlConnection.Close();
            }

            // As in the older method, an empty candidate set returns false, the same result as a
            // failure.
            if (numBills == 0) // When there is no bills
                return false;

            // Setup array
            string[] billListNow = new string[numBills];
            for (int i = 0; i < billListNow.Length; i++)
            {
                billListNow[i] = "";
            }

            // Get the BillID
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                mySqlCommand.CommandType = CommandType.Text;

                string cmdText = "";

                cmdText = @"SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                mySqlConnection.Open();
                SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

                // numBills becomes the write index into the array sized by the count. The loop
                // assumes no matching bill appeared between the two queries.
                numBills = 0;

                if (mySqlDataReader.HasRows)
                {
                    while (mySqlDataReader.Read())
                    {
                        billListNow[numBills] = mySqlDataReader["BillID"].ToString();
                        numBills++;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                mySqlConnection.Close();
            }

            // Check that the customer doesn't have any agreements - REMOVE FROM billListNow
            for (int i = 0; i < billListNow.Length; i++)
            {
                // The match is by the bill's CustomerID, not through AgreementPost. Unlike the
                // older method, Renew is ignored here, so any uncancelled active agreement for the
                // customer clears the bill.
                try
                {
                    SqlCommand mySqlCommand = new SqlCommand();
                    mySqlCommand.Connection = mySqlConnection;
                    mySqlCommand.CommandType = CommandType.Text;

                    string cmdText = "";

                    cmdText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                    mySqlCommand.Parameters.AddWithValue("@BillID", billListNow[i]);
                    mySqlConnection.Open();
                    SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

                    if (mySqlDataReader.HasRows)
                    {
                        while (mySqlDataReader.Read())
                        {
                            string orderAgreementID = mySqlDataReader["OrderAgreementID"].ToString();
                            billListNow[i] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    mySqlConnection.Close();
                }
            }

            
            // Overwritten for each agreement row. billAgreementDateToOrder2 keeps its initial
            // value only when no rows come back.
            DateTime billDateToCompare = DateTime.Now;
            DateTime billAgreementDateToOrder1;
            DateTime billAgreementDateToOrder2 = DateTime.Now;

            for (int i = 0; i < billListNow.Length; i++)
            {
                // Slots cleared by the uncancelled-agreement check are skipped, so they need no
                // agreement queries.
                if (!(string.IsNullOrEmpty(billListNow[i])))
                {                 
                    // Get Agreement info
                    try
                    {
                        SqlCommand mySqlCommand = new SqlCommand();
                        mySqlCommand.Connection = mySqlConnection;
                        mySqlCommand.CommandType = CommandType.Text;

                        string cmdText = "";

                        // Only bills whose customer has no active, uncancelled, unterminated
                        // agreement get this far. The rows read here are therefore that customer's
                        // other active, unterminated agreements.
                        cmdText = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

                        mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                        mySqlCommand.Parameters.AddWithValue("@BillID", billListNow[i]);
                        mySqlConnection.Open();
                        SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

                        if (mySqlDataReader.HasRows)
                        {
                            // The loop stops as soon as the slot is blanked, so later agreements
                            // are never read. A customer with no rows here keeps the bill in the
                            // list. For each row, the term end is StartDate plus Length months. A
                            // BillDate before that end drops the bill: for example, start
                            // 2020-01-01 with Length 12 gives 2021-01-01, so a BillDate of
                            // 2020-12-01 is dropped. CancelDate and CancelTime are converted
                            // through strings, so a NULL CancelDate becomes an empty string that
                            // Convert.ToDateTime rejects with a FormatException, which is not a
                            // SqlException.
                            while (mySqlDataReader.Read() && billListNow[i] != "")
                            {
                                // Every agreement

                                //Agreement Start
                                billDateToCompare = Convert.ToDateTime(mySqlDataReader["StartDate"].ToString());

                                // Agreement length
                                billAgreementDateToOrder1 = billDateToCompare.AddMonths(Convert.ToInt16(mySqlDataReader["Length"].ToString()));

                                //Agreement ended, if CancelTime == length, otherwise extend
                                billAgreementDateToOrder2 = Convert.ToDateTime(mySqlDataReader["CancelDate"].ToString()).AddMonths(Convert.ToInt16(mySqlDataReader["CancelTime"].ToString()));

                                // Compare agreement date to bill created date
                                if (Convert.ToDateTime(mySqlDataReader["BillDate"].ToString()) < billAgreementDateToOrder1)
                                {
                                    // BillDate < Agreement End Date
                                    // Is this bill created BEFORE the agreement was ending?
                                    
                                    // REMOVE FROM BILL LIST THAT WILL BE UPDATED
                                    // BILL WAS NOT CREATED AFTER AGREEMENT ENDING. CUSTOMER HAS MOVED TO OTHER AGREEMENT?
                                    billListNow[i] = ""; 
                                }
                                // A bill dated on or after the term end is still dropped when the
                                // cancel date plus CancelTime months falls later than its bill date,
                                // e.g. start 2020-01-01, Length 12 gives end 2021-01-01;
                                // CancelDate 2020-11-01 with CancelTime 3 gives 2021-02-01, so a
                                // bill dated 2021-01-15 is kept out.
                                if (Convert.ToDateTime(mySqlDataReader["BillDate"].ToString()) >= billAgreementDateToOrder1 && billAgreementDateToOrder2 > Convert.ToDateTime(mySqlDataReader["BillDate"].ToString()))
                                {
                                    // Agreement has been extended, meaning last bill will not be created

                                    // REMOVE FROM BILL LIST THAT WILL BE UPDATED
                                    // CUSTOMER HAS ANOTHER BILL THAT WILL BE NEXT LAST BILL. REMOVE FROM BILL LIST THAT WILL BE UPDATED NOW
                                    billListNow[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        // Returning here skips the final update loop, so a failure in this phase
                        // leaves every candidate bill unchanged.
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        mySqlConnection.Close();
                    }
                }
            }

            // All bills updated in this run share this one DateModified value.
            DateTime timeNow = DateTime.Now;

            // Update the last bill
            for (int i = 0; i < billListNow.Length; i++)
            {
                if (!(string.IsNullOrEmpty(billListNow[i])))
                {
                    try
                    {
                        // Prepare SQL Command
                        SqlCommand mySqlCommand = new SqlCommand();
                        mySqlCommand.Connection = mySqlConnection;
                        mySqlCommand.CommandType = CommandType.Text;

                        // Prepare SQL Text
                        string cmdText = "";

                        // The extra LastBill = 'False' condition leaves bills that are already
                        // marked untouched, so their DateModified and UserModified keep their old
                        // values.
                        cmdText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";

                        mySqlCommand.CommandText = String.Format(cmdText, this.Name);
                        mySqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                        mySqlCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        mySqlCommand.Parameters.AddWithValue("@BillID", billListNow[i]);

                        // Update database
                        mySqlConnection.Open();
                        // The affected-row count is not checked. An already-marked bill updates
                        // zero rows, and it is still logged below.
                        int k = mySqlCommand.ExecuteNonQuery();

                    }
                    catch (SqlException ex)
                    {
                        // Bills updated earlier in this loop stay updated. Each UPDATE commits on
                        // its own, since no transaction wraps the loop.
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        mySqlConnection.Close();
                    }
                    // The log entry is written for every non-empty slot whose UPDATE ran without
                    // error, whether or not a row actually changed.
                    InsertLogEntry(CustomerSearch.SqlTransactionType.Update, "Bill", billListNow[i]);
                }
            }

            // Reached only after every non-empty slot ran its UPDATE without a SqlException.
            return true;
        }

        /// <summary>
        /// type serves as a direct index into the array that GetBillAmountArray returns for this
        /// bill. A negative value, or one past that array's end, throws IndexOutOfRangeException
        /// here.
        /// </summary>
        double GetBillAmount(string billID, Int16 type)
        {
            double[] amounts = GetBillAmountArray(billID, type);
            // Get bill amount
            return amounts[type];
        }
    }
}

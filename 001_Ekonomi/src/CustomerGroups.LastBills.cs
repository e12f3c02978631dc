/*
 * Flags unbilled bills as last bills once the agreements behind them no longer continue billing.
 * Each of the two update methods runs the same pipeline. It counts candidate bills, loads their
 * IDs into a string array of that size, and blanks entries that a later check rules out. It then
 * sets LastBill on every entry still non-empty and logs each update. The two methods differ in how
 * candidates and agreements are found. Each query runs on a connection that is opened just before
 * it and closed in a finally block, and a SqlException is reported through SqlExceptionError and
 * makes the method return false. GetBillAmount picks one value out of GetBillAmountArray.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroups : Form
    {
        /// <summary>
        /// Returns false when no candidate bill is counted, when any query fails, or when a bill's
        /// customer row is missing, so callers cannot tell these cases apart; otherwise it returns
        /// true, even if every candidate was blanked and nothing was flagged. Candidates reach an
        /// agreement through AgreementPost, and an empty string in the array means the bill is
        /// skipped by every later stage.
        /// </summary>
        bool OLD_UpdateLastBills()
        {
            // Get Bills set for Automatic Update of last bill.
		  bool _Success = true;
            // The placeholder gives the finally block an object to close even if ConnectToDatabase
            // throws before databaseConnection is first reassigned.
            SqlConnection databaseConnection    = new SqlConnection();	
            // Check number of rows.
            int billCount = 0;
            try
            {  // Try to access data
                // Every stage reassigns databaseConnection from ConnectToDatabase, so each finally
                // block closes the connection its own query used.
                databaseConnection = ConnectToDatabase(databaseConnection2);	
                SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};
                    String SQLString = "";
                    // Candidates are active, unbilled bills on an active AgreementPost of an
                    // active, non-terminated agreement that is cancelled or not renewing and does
                    // not keep billing. COUNT counts join rows, so a bill on two qualifying posts
                    // counts twice and also appears twice in the next stage's list; both queries
                    // must keep the same WHERE clause because this count fixes the array length.
                    SQLString = ("" +
						 "SELECT " +
						 "COUNT (Bill.BillID) AS 'COUNT' " +
						 "FROM " +
						 "Bill, " +
						 "OrderAgreement, " +
						 "AgreementPost " +
						 "WHERE " +
						 "Bill.Active = 'True' " +
						 "AND Bill.Billed = 'False' " +
						 "AND Bill.BillID = AgreementPost.BillID " +
						 "AND AgreementPost.Active = 'True' " +
						 "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
						 "AND OrderAgreement.Active = 'True' " +
						 "AND OrderAgreement.Terminated = 'False' " +
						 "AND ( " +
						 "OrderAgreement.Canceled = 'True' " +
						 "OR OrderAgreement.Renew = 'False' " +
						 ") " +
						 "AND OrderAgreement.KeepBilling = 'False'    ");

                    Command.CommandText = String.Format(SQLString, Name);
                    databaseConnection.Open();
                    SqlDataReader DataReader = Command.ExecuteReader();
                    // An aggregate without GROUP BY returns one row even when nothing matches, so
                    // a zero count simply leaves billCount at 0.
                    if (DataReader.HasRows)
                    {
                        DataReader.Read();
                        billCount = Convert.ToInt32(DataReader["COUNT"].ToString());

                    }

            }
            catch (SqlException objException)
            {
                SqlExceptionError(objException);
			  _Success = false;
		  }
		  finally { databaseConnection.Close(); }

		  // Also reached after a failed count, since billCount then stays 0; in both cases no bill
		  // is touched.
		  if (billCount == 0) { return false; }

            // Create string array with billIDs
            String[] arrBills = new String[billCount];
            // Empty strings are the marker every later stage reads as a dropped bill, so the array
            // starts with all entries dropped until the IDs are read in.
            for (int i = 0; i < arrBills.Length; i++) { arrBills[i] = ""; }

            // Put billIDs into string array
            try
            {  // Try to access data
                databaseConnection = ConnectToDatabase(databaseConnection2);	
                SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};
                    String SQLString = "";
                    SQLString = ("" +
						 "SELECT " +
						 "Bill.BillID " +
						 "FROM " +
						 "Bill, " +
						 "OrderAgreement, " +
						 "AgreementPost " +
						 "WHERE " +
						 "Bill.Active = 'True' " +
						 "AND Bill.Billed = 'False' " +
						 "AND Bill.BillID = AgreementPost.BillID " +
						 "AND AgreementPost.Active = 'True' " +
						 "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
						 "AND OrderAgreement.Active = 'True' " +
						 "AND OrderAgreement.Terminated = 'False' " +
						 "AND ( " +
						 "OrderAgreement.Canceled = 'True' " +
						 "OR OrderAgreement.Renew = 'False' " +
						 ") " +
						 "AND OrderAgreement.KeepBilling = 'False'    ");

                    Command.CommandText = String.Format(SQLString, Name);
                    databaseConnection.Open();
                    SqlDataReader DataReader = Command.ExecuteReader();
                    // i advances once per row, filling the array in reader order.
                    int i = 0;
                    if (DataReader.HasRows)
                    {
                        while (DataReader.Read())
                        {
                            arrBills[i] = DataReader["BillID"].ToString();
                            i++;
                        }
                    }
            }
            catch (SqlException objException)
            {
                SqlExceptionError(objException);
			  _Success = false;
		  }
		  finally { databaseConnection.Close(); }

		  if (_Success == false) { return false; }

            // Remove "false positives" - equal amounts of bills, but one or more of them are active.
            for (int i = 0; i < arrBills.Length; i++)
            {
                // Stage three checks each bill for an agreement on the same AgreementPost link
                // that is active, renewing, not cancelled and not terminated; unlike stage one,
                // AgreementPost.Active is not tested here.
                try
                {  // Try to access data
                    databaseConnection = ConnectToDatabase(databaseConnection2);	
                    SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};

                    string SQLString        = "";
                    bool   emptyTableResult = true;
                    SQLString = ("" +
                                 "SELECT " +
                                 "OrderAgreement.OrderAgreementID " +
                                 "FROM " +
                                 "Bill, " +
                                 "OrderAgreement, " +
                                 "AgreementPost " +
                                 "WHERE " +
                                 "Bill.BillID = @BillID " +
                                 "AND Bill.BillID = AgreementPost.BillID " +
                                 "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                                 "AND OrderAgreement.Active = 'True' " +
                                 "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " +
                                 "AND OrderAgreement.Terminated = 'False'   ");
                        Command.CommandText = String.Format(SQLString, Name);
                        // The bill ID travels as a parameter, so its text is never spliced into
                        // the SQL.
                        Command.Parameters.AddWithValue("@BillID", arrBills[i]);
                        databaseConnection.Open();
                        SqlDataReader DataReader = Command.ExecuteReader();
                        String agreementID = "";
                        if (DataReader.HasRows)
                        {
                            while (DataReader.Read())
                            {
                                agreementID = DataReader["OrderAgreementID"].ToString();
                                // The bill is dropped if it is linked to any active, renewing agreement that
                                // is neither cancelled nor terminated. Any one such row is enough.
                                arrBills[i] = "";
                            }

                        }
                    
                }
                catch (SqlException objException)
                {
                    SqlExceptionError(objException);
				_Success = false;
				// The first failed query ends the loop, and the check after it returns false
				// before any bill is flagged.
				break;
                }
                finally { databaseConnection.Close(); }
            }

		  if (_Success == false) { return false; }

            // Remove and bills that should not be updated, based on the subscriptions' start date and length (in months)
            DateTime agreementEndDate = DateTime.Now;
            DateTime agreementStartDate = DateTime.Now;
            String CustomerID = "";
            for (int i = 0; i < arrBills.Length; i++)
            {
                // Stage four looks up each remaining bill's customer, then reads every active,
                // non-terminated agreement of that customer, not only agreements linked to this
                // bill.
                if (String.IsNullOrEmpty(arrBills[i]) == false) // i.e. if not empty, then find end date and compare to the date function was requested.
                {
                    try
                    {
                        databaseConnection = ConnectToDatabase(databaseConnection2);
                        SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};
                        String SQLString = "";
                        SQLString = ("" +
                            "SELECT " +
                            "CustomerID " +
                            "FROM " +
                            "Bill " +
                            "WHERE " +
                            "Bill.BillID = @BillID");
                        Command.CommandText = String.Format(SQLString, Name);
                        Command.Parameters.AddWithValue("@BillID", arrBills[i]);
                        databaseConnection.Open();
                        SqlDataReader DataReader = Command.ExecuteReader();

                        if (DataReader.HasRows)
                        {
                            DataReader.Read();
                            CustomerID = DataReader["CustomerID"].ToString();
                        }
                        else
                        {
                            // Returning here still runs the finally block that closes the
                            // connection, and no bill has been flagged yet.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException objException)
                    {
                        SqlExceptionError(objException);
					_Success = false;
					break;
                    }
                    finally { databaseConnection.Close(); }

                    try
                    {  // Try to access data
                        databaseConnection = ConnectToDatabase(databaseConnection2);
                        SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};
                        String SQLString = "";
                        SQLString = ("" +
                            "SELECT " +
                            "StartDate,Length,BillDate,KeepBilling " +
                            "FROM " +
                            "OrderAgreement " +
                            "WHERE " +
                            "CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'");
                        Command.CommandText = String.Format(SQLString, Name);
                        Command.Parameters.AddWithValue("@CustomerID", CustomerID);
                        databaseConnection.Open();
                        SqlDataReader DataReader = Command.ExecuteReader();
                        if (DataReader.HasRows)
                        {
                            while (DataReader.Read())
                            {
                                agreementStartDate = Convert.ToDateTime(DataReader["StartDate"].ToString());
                                // The term ends StartDate plus Length months; AddMonths clamps the
                                // day, so a start on the 31st plus one month lands on the last day
                                // of a shorter month. Example: a start on the 10th with Length 6
                                // ends on the 10th six months later, and a BillDate one day
                                // earlier blanks the bill. Only SqlException is caught, so a value
                                // that does not convert ends the method with that exception.
                                agreementEndDate = agreementStartDate.AddMonths(Convert.ToInt16(DataReader["Length"].ToString()));
                                // Any single agreement row whose BillDate is before its term end,
                                // or whose KeepBilling is true, blanks the bill; later rows cannot
                                // bring it back.
                                if (Convert.ToDateTime(DataReader["BillDate"].ToString()) < agreementEndDate || (Convert.ToBoolean(DataReader["KeepBilling"].ToString()) == true))
                                {
                                    arrBills[i] = ""; // Mark for remove.
                                }
                            }
                        }

                    }
                    catch (SqlException objException)
                    {
                        SqlExceptionError(objException);
					_Success = false;
					break;
                    }
                    finally { databaseConnection.Close(); }

                }

            }

		  // A stage-four failure stops the run here, before any bill is flagged.
		  if (_Success == false) { return false; }


            // Set bills as last bill
            DateTime DT = DateTime.Now;
            // Stage five flags each surviving bill. All of them share the one timestamp DT taken
            // before the loop and the logged-in user's name, or an empty string when that name is
            // null.
            for (int i = 0; i < arrBills.Length; i++)
            {
                if (String.IsNullOrEmpty(arrBills[i]) == false) // i.e. if not empty
                {
                    try
                    {  // Try to access data
                        databaseConnection = ConnectToDatabase(databaseConnection2);
                        SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};
                        String SQLString = "";
                        SQLString = ("" +
                            "UPDATE Bill SET " +
                            "LastBill = 'True', " +
                            "DateModified = @DateModified, " +
                            "UserModified = @UserModified " +
                            "WHERE " +
                            "BillID = @BillID");
                        Command.CommandText = String.Format(SQLString, Name);
                        Command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DT));
                        Command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        Command.Parameters.AddWithValue("@BillID", arrBills[i]);
                        databaseConnection.Open();
                        int status = Command.ExecuteNonQuery();

                    }
                    catch (SqlException objException)
					{
						SqlExceptionError(objException);
						_Success = false;
						// A failure ends the loop before this bill's log entry; bills flagged
						// earlier in the loop stay flagged and logged, and the method returns
						// false.
						break;
					}
					finally { databaseConnection.Close(); }
					// Runs after the finally block has closed the connection, once for each bill
					// whose update did not throw, keyed by the bill ID.
					InsertLogEntry(SqlTransactionType.Update, "Bill", arrBills[i]);
                }
            }

            return _Success;
        }

        /// <summary>
        /// Candidates come from Bill columns alone: active, unbilled, not terminated and not marked
        /// Collect. Agreements are reached through the bill's CustomerID instead of AgreementPost.
        /// One connection is reused for the whole run, and each stage opens it and closes it in its
        /// finally block. Every Open must therefore be matched by that Close before the next one,
        /// since opening an already open SqlConnection throws. The return value means the same as
        /// in the older variant.
        /// </summary>
        bool NewUpdateLastBills()
        {
            // Get Bills set for Automatic Update of last bill.
            bool     _Success = true;
		  // Fetched before any try, so an exception from ConnectToDatabase here reaches the caller
		  // instead of the SqlException handlers.
		  SqlConnection databaseConnection    = ConnectToDatabase(databaseConnection2);
            // Check number of rows.
            int billCount = 0;
            try
            {  // Try to access data
                SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};
                    String SQLString = "";
                    SQLString = ("" +
                                                "SELECT " +
                                                "COUNT (Bill.BillID) AS 'COUNT' " +
                                                "FROM " +
                                                "Bill " +
                                                "WHERE " +
                                                "Bill.Active = 'True' " +
                                                "AND Bill.Billed = 'False' " +
                                                "AND Bill.Terminated = 'False' " +
                                                "AND Bill.Collect = 'False'    ");

                    Command.CommandText = String.Format(SQLString, Name);
                    databaseConnection.Open();
                    SqlDataReader DataReader = Command.ExecuteReader();
                    if (DataReader.HasRows)
                    {
                        DataReader.Read();
                        billCount = Convert.ToInt32(DataReader["COUNT"].ToString());

                    }

            }
            catch (SqlException objException)
            {
                SqlExceptionError(objException);
			  _Success = false;
		  }
		  finally { databaseConnection.Close(); }

		  // As above, zero candidates and a failed count both end the run with false.
		  if (billCount == 0) { return false; }

            // Create string array with billIDs
            String[] arrBillIDs    = new String[billCount];
		  // Empty entries again stand for dropped bills in every later stage.
		  for (int i = 0; i < arrBillIDs.Length; i++) { arrBillIDs[i] = ""; }

            // Put billIDs into string array
            try
            {  // Try to access data
                SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};
                    String SQLString = "";
                    SQLString = ("" +
						 "SELECT " +
						 "Bill.BillID " +
						 "FROM " +
						 "Bill " +
						 "WHERE " +
						 "Bill.Active = 'True' " +
						 "AND Bill.Billed = 'False' " +
						 "AND Bill.Terminated = 'False' " +
						 "AND Bill.Collect = 'False'    ");

                    Command.CommandText = String.Format(SQLString, Name);
                    databaseConnection.Open();
                    SqlDataReader DataReader = Command.ExecuteReader();
                    int i = 0;
                    if (DataReader.HasRows)
                    {
                        while (DataReader.Read())
                        {
                            arrBillIDs[i] = DataReader["BillID"].ToString();
                            i++;
                        }
                    }
            }
            catch (SqlException objException)
            {
                SqlExceptionError(objException);
			  _Success = false;
		  }
		  finally { databaseConnection.Close(); }

		  if (_Success == false) { return false; }

            // Remove "false positives" - equal amounts of bills, but one or more of them are active.
            for (int i = 0; i < arrBillIDs.Length; i++)
            {
                // Stage three blanks a bill whenever its customer has any active agreement that is
                // neither cancelled nor terminated, whatever its Renew or KeepBilling values. A
                // bill survives only if every active, non-terminated agreement of its customer is
                // cancelled.
                try
                {  // Try to access data
                    SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};

                    String SQLString        = "";
                    bool   emptyTableResult = true;
                    SQLString = ("" +
                                 "SELECT " +
                                 "OrderAgreement.OrderAgreementID " +
                                 "FROM " +
                                 "Bill, " +
                                 "OrderAgreement " +
                                 "WHERE " +
                                 "Bill.BillID = @BillID " +
                                 "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                                 "AND OrderAgreement.Active = 'True' " +
                                 "AND OrderAgreement.Canceled = 'False' " +
                                 "AND OrderAgreement.Terminated = 'False'   ");
                        Command.CommandText = String.Format(SQLString, Name);
                        Command.Parameters.AddWithValue("@BillID", arrBillIDs[i]);
                        databaseConnection.Open();
                        SqlDataReader DataReader = Command.ExecuteReader();
                        String agreementID = "";
                        if (DataReader.HasRows)
                        {
                            while (DataReader.Read())
                            {
                                agreementID = DataReader["OrderAgreementID"].ToString();
                                // One matching row is enough; further rows only blank the same
                                // entry again.
                                arrBillIDs[i] = "";
                            }

                        }
                    
                }
                catch (SqlException objException)
                {
                    SqlExceptionError(objException);
				_Success = false;
				break;
                }
                finally { databaseConnection.Close(); }
            }

		  if (_Success == false) { return false; }

            // Remove bills that should not be updated, based on subscriptions start date and length (in months)
            DateTime agreementEndDate   = DateTime.Now;
            DateTime agreementStartDate = DateTime.Now;
            DateTime agreementCancelDate = DateTime.Now;
            for (int i = 0; i < arrBillIDs.Length; i++)
            {
                // After stage three, the agreements read here for a surviving bill are all
                // cancelled ones.
                if (String.IsNullOrEmpty(arrBillIDs[i]) == false) // i.e. if not empty, then find end date and compare to the date function was requested.
                {
                    try
                    {
                        SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};
                        String SQLString = "";
                        SQLString = ("" +
                            "SELECT " +
                            "OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate " +
                            "FROM " +
                            "Bill, " +
                            "OrderAgreement " +
                            "WHERE " +
                            "Bill.BillID = @BillID " +
                            "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                            "AND OrderAgreement.Active = 'True' " +
                            "AND OrderAgreement.Terminated = 'False'");
                        Command.CommandText = String.Format(SQLString, Name);
                        Command.Parameters.AddWithValue("@BillID", arrBillIDs[i]);
                        databaseConnection.Open();
                        SqlDataReader DataReader = Command.ExecuteReader();
                        if (DataReader.HasRows)
                        {
                            while (DataReader.Read())
                            {
                                // Once a row has blanked the bill, this check skips the remaining
                                // rows, so the first disqualifying agreement decides.
                                if (arrBillIDs[i] != "")
                                {
                                    agreementStartDate = Convert.ToDateTime(DataReader["StartDate"].ToString());
                                    agreementEndDate = agreementStartDate.AddMonths(Convert.ToInt16(DataReader["Length"].ToString()));
                                    agreementCancelDate = Convert.ToDateTime(DataReader["CancelDate"].ToString());
                                    DateTime newEndDate = agreementEndDate;
                                    // newEndDate becomes the end of the notice period, counted as
                                    // CancelTime months from CancelDate.
                                    newEndDate = agreementCancelDate.AddMonths(Convert.ToInt16(DataReader["CancelTime"].ToString()));
                                    
                                    // Example: Length 12 and CancelTime 3 with a CancelDate two
                                    // months before the term end put newEndDate one month past the
                                    // term end. A BillDate before the term end is removed by this
                                    // test, and one two weeks after the term end is removed by the
                                    // next test. A BillDate two months after the term end passes
                                    // both tests, and that bill is flagged.
                                    if (Convert.ToDateTime(DataReader["BillDate"].ToString()) < agreementEndDate)
                                    {
                                        arrBillIDs[i] = ""; // Mark for remove.
                                    }
                                    // After the term ends, a notice period that reaches past the
                                    // bill date keeps billing going, so the bill is also removed.
                                    if (Convert.ToDateTime(DataReader["BillDate"].ToString()) >= agreementEndDate && newEndDate > Convert.ToDateTime(DataReader["BillDate"].ToString()))
                                        {
                                            arrBillIDs[i] = ""; // Mark for remove.
                                        }
                                }
                                
                            }
                        }

                    }
                    catch (SqlException objException)
                    {
						SqlExceptionError(objException);

					_Success = false;
					break;
                    }
                    finally { databaseConnection.Close(); }



                }

            }

		  if (_Success == false) { return false; }
            
		  
            // Set bills as last bill
            DateTime DT = DateTime.Now;
            // Stage five works as in the older variant, with the same shared timestamp and user
            // name for every bill.
            for (int i = 0; i < arrBillIDs.Length; i++)
            {
                if (String.IsNullOrEmpty(arrBillIDs[i]) == false) // i.e. if not empty
                {
                    try
                    {  // Try to access data
                        SqlCommand Command = new SqlCommand {Connection = databaseConnection, CommandType = CommandType.Text};
                        String     SQLString      = "";
						// The extra LastBill = 'False' condition leaves bills that are already
						// flagged as they were, keeping their earlier DateModified and
						// UserModified values; ExecuteNonQuery then reports zero affected rows.
						SQLString =
							("" +
							 "UPDATE Bill SET " +
							 "LastBill = 'True', " +
							 "DateModified = @DateModified, " +
							 "UserModified = @UserModified " +
							 "WHERE " +
							 "BillID = @BillID AND LastBill = 'False'"
							);
                        Command.CommandText = String.Format(SQLString, Name);
                        Command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DT));
                        Command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        Command.Parameters.AddWithValue("@BillID", arrBillIDs[i]);
                        databaseConnection.Open();
                        int status = Command.ExecuteNonQuery();

                    }
                    catch (SqlException objException)
                    {
                        SqlExceptionError(objException);
				_Success = false;
				// Leaving the loop here skips the log entry for this bill, while updates made
				// earlier in the loop remain.
				break;
                    }
				finally { databaseConnection.Close(); }
				// Written for every non-empty entry whose update did not throw, including one that
				// matched no row because it was already flagged.
				InsertLogEntry(SqlTransactionType.Update, "Bill", arrBillIDs[i]);
                }
            }

            return _Success;
        }

        /// <summary>
        /// type is both passed to GetBillAmountArray and used as the index into the array it
        /// returns, so it must be a valid index of that array or an IndexOutOfRangeException is
        /// thrown.
        /// </summary>
        double GetBillAmount(string billID, short type) {
		  return GetBillAmountArray(billID, type)[type];
	   }
    }
}

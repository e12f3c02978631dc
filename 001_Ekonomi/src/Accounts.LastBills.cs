/*
 * Marks unbilled bills as last bills once the order agreements behind them have run out, in two
 * variants, and looks up one bill amount. Each variant counts candidate bills and loads their IDs
 * into an array sized by that count. It then runs filter passes that drop a bill by setting its
 * slot to an empty string, and finally sets LastBill on each remaining bill and writes a log entry
 * for it. One SqlConnection from ConnectToDatabase is opened before and closed after every
 * command, so the steps run strictly one after another. Any SqlException goes to SqlExceptionError
 * and ends the variant with false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Accounts : Form
    {
        #region Do stuff for program

        /// <summary>
        /// Starts from bills that are active and unbilled and tied through AgreementPost to an
        /// agreement that is canceled or not renewing, with KeepBilling off. It drops bills that
        /// fail the later checks and sets LastBill on the rest. Returns false when there is no
        /// candidate, on a SqlException, or when a bill's customer can't be found. Otherwise it
        /// returns true, even when every candidate was dropped.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            SqlConnection databaseConnection = new SqlConnection();
            // The fresh SqlConnection is replaced at once by the one ConnectToDatabase returns.
            // That single object is opened and closed around every command in this method, so each
            // Close in a finally is what lets the next Open succeed, since the readers themselves
            // are never closed.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            int selectCount = 0;
            try
            {
                // search SQL and count how many bills are have last bills
                // select count returns the coulumn name COUNT
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                string commandText = "";
                // COUNT counts joined rows, not distinct bills, so a bill linked by two active
                // AgreementPost rows counts twice. The second query uses the same FROM and WHERE,
                // so it yields the same rows and they fit the array.
                commandText = "SELECT COUNT (Bill.BillID) AS 'COUNT' " + "FROM Bill, OrderAgreement, AgreementPost " + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' " + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The SQL has no {0} placeholder, so String.Format returns it unchanged and
                // this.Name has no effect. A brace added to the SQL text would make Format throw
                // FormatException.
                command.CommandText = String.Format(commandText, this.Name);
                databaseConnection.Open();

                SqlDataReader reader3 = command.ExecuteReader();
                if (reader3.HasRows)
                {
                    reader3.Read();
                    // The alias 'COUNT' set in the SQL is the column name read here. The value
                    // goes through its string form before becoming an int.
                    selectCount = Convert.ToInt32(reader3["COUNT"].ToString());
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }

            finally
            {
                databaseConnection.Close();
            }

            // With no candidates this returns false before any other query runs, so the result
            // alone doesn't tell this case apart from a database error.
            if (selectCount == 0)
            {
                return false;
            }
            // One slot per counted row, each starting as an empty string. The filter passes below
            // drop a bill by setting its slot back to empty, and the later loops skip empty slots.
            string[] billID = new string[selectCount];

            for (int i = 0, loopTo = billID.Length - 1; i <= loopTo; i++)
                billID[i] = "";

            try
            {
                // SQL Select
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                string commandText = "";
                commandText = "SELECT Bill.BillID " + "FROM Bill, OrderAgreement, AgreementPost " + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' " + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                command.CommandText = String.Format(commandText, this.Name);
                databaseConnection.Open();

                SqlDataReader reader = command.ExecuteReader();

                // selectedBill is the next free slot. Filling relies on this query returning no
                // more rows than the earlier count, since the array was sized from it.
                int selectedBill = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        billID[selectedBill] = reader["BillID"].ToString();
                        selectedBill += 1;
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
                databaseConnection.Close();
            }

            // A bill is dropped when it is also linked to any agreement that is active, renewing, not
            // cancelled and not terminated. The loop clears the entry on the first such row, so
            // later rows change nothing.
            for (int i = 0, loopTo1 = billID.Length - 1; i <= loopTo1; i++)
            {
                try
                {
                    // We will search in bills if it belongs to a OrderAgreement. We take the Bill and AgreementPost and OrderAgreement


                    SqlCommand command = new SqlCommand();
                    command.Connection = databaseConnection;
                    command.CommandType = CommandType.Text;

                    string commandText = "";
                    commandText = "SELECT OrderAgreement.OrderAgreementID " + "FROM Bill, OrderAgreement, AgreementPost " + "WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    command.CommandText = String.Format(commandText, this.Name);
                    command.Parameters.AddWithValue("@BillID", billID[i] ?? "");
                    databaseConnection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    string orderAgreementID = "";
                    bool agreementIDexists = true;

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            orderAgreementID = reader["OrderAgreementID"].ToString();
                            billID[i] = "";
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
                    databaseConnection.Close();
                }
            }

            DateTime today = DateTime.Now;
            DateTime priceDate = DateTime.Now;

            // billIDtext first holds the SQL text and is then reused to hold the bill's
            // CustomerID, which the next query binds as @CustomerID.
            string billIDtext = "";
            for (int i = 0, loopTo3 = billID.Length - 1; i <= loopTo3; i++)
            {
                // Only if a string has a value we will do something.
                if (!string.IsNullOrEmpty(billID[i]))
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = databaseConnection;
                        command.CommandType = CommandType.Text;

                        billIDtext = "";
                        billIDtext = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        command.CommandText = String.Format(billIDtext, this.Name);
                        command.Parameters.AddWithValue("@BillID", billID[i]);
                        databaseConnection.Open();
                        SqlDataReader reader = command.ExecuteReader();

                        if (reader.HasRows)
                        {
                            reader.Read();
                            billIDtext = reader["CustomerID"].ToString();
                        }

                        else
                        {
                            // This return happens before the update loop, so no bill in this pass
                            // has been marked yet when a missing Bill row stops it.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }

                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }

                    finally
                    {
                        databaseConnection.Close();
                    }

                    try
                    {
                        // Every bill will see if their order is already canceled
                        SqlCommand command = new SqlCommand();
                        command.Connection = databaseConnection;
                        command.CommandType = CommandType.Text;

                        string commandText = "";
                        // Reads every active, non-terminated agreement of the customer, not only
                        // the one linked to this bill, so any of the customer's agreements can
                        // keep the bill off the last-bill list.
                        commandText = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        command.CommandText = String.Format(commandText, this.Name);
                        command.Parameters.AddWithValue("@CustomerID", billIDtext ?? "");
                        databaseConnection.Open();

                        SqlDataReader reader = command.ExecuteReader();

                        // When the customer has no active, non-terminated agreement, no row clears
                        // the bill, and it goes on to be marked.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                today = Convert.ToDateTime(reader["StartDate"].ToString());
                                // priceDate is the end of the term: StartDate plus Length months,
                                // with Length parsed as a 16-bit integer. For example, StartDate
                                // 2020-03-15 with Length 12 gives 2021-03-15.
                                priceDate = today.AddMonths(Convert.ToInt16(reader["Length"].ToString()));
                                // Continuing the example, a BillDate of 2021-02-01 is before
                                // 2021-03-15, so the bill is cleared. KeepBilling true clears it
                                // whatever the dates. Reading goes on after a clear but can only
                                // clear the slot again.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) < priceDate || Convert.ToBoolean(reader["KeepBilling"].ToString()) == true)
                                {
                                    billID[i] = "";
                                }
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
                        databaseConnection.Close();
                    }
                }
            }

            // currentTime is taken once, so every bill updated in this pass gets the same
            // DateModified.
            DateTime currentTime = DateTime.Now;
            int updateBill = 0;
            for (int i = 0, loopTo4 = billID.Length - 1; i <= loopTo4; i++)
            {
                // Only if a string has a value we will do something.
                if (!string.IsNullOrEmpty(billID[i]))
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = databaseConnection;
                        command.CommandType = CommandType.Text;

                        string commandText = "";
                        // Each bill is updated by its own command with no enclosing transaction. A
                        // SqlException partway through leaves the earlier bills marked and logged
                        // and the rest untouched.
                        commandText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        command.CommandText = String.Format(commandText, this.Name);
                        command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime) ?? "");
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@BillID", billID[i]);
                        databaseConnection.Open();

                        updateBill = command.ExecuteNonQuery();
                    }

                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }

                    finally
                    {
                        // The log entry below is written after the connection is closed, and only
                        // when the update raised no SqlException.
                        databaseConnection.Close();
                    }

                    // Insert Log
                    // Trans_Type, TableName, Key1
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billID[i]);
                }
            }

            // Reached even when the filters cleared every candidate, so true does not mean a bill
            // was marked.
            return true;
        }

        /// <summary>
        /// Takes candidates from the Bill table alone: active, unbilled, not terminated, Collect
        /// off. It drops any whose customer still has an active, uncanceled, unterminated
        /// agreement, then drops bills dated inside an agreement's term or notice period, and marks
        /// the rest as last bills. Agreements are matched by CustomerID rather than through
        /// AgreementPost. It returns false when there is no candidate or on a SqlException, and
        /// true otherwise; a missing customer only means no agreement rows.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            int selectCount = 0;
            try
            {
                // search SQL and count how many bills are have last bills
                // select count returns the coulumn name COUNT
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                string commandText = "";
                // This counts Bill rows directly rather than joined rows, so each bill gets one
                // slot.
                commandText = "SELECT COUNT (Bill.BillID) AS 'COUNT' " + "FROM Bill " + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                command.CommandText = String.Format(commandText, this.Name);
                databaseConnection.Open();

                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    selectCount = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }

            finally
            {
                databaseConnection.Close();
            }

            if (selectCount == 0)
            {
                return false;
            }
            string[] billID = new string[selectCount];

            for (int i = 0, loopTo = billID.Length - 1; i <= loopTo; i++)
                billID[i] = "";

            try
            {
                // SQL Select
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                string commandText = "";
                commandText = "SELECT Bill.BillID " + "FROM Bill " + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                command.CommandText = String.Format(commandText, this.Name);
                databaseConnection.Open();

                SqlDataReader reader = command.ExecuteReader();

                // As in the other variant, the fill relies on the row set not exceeding the
                // earlier count.
                int selectedBill = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        billID[selectedBill] = reader["BillID"].ToString();
                        selectedBill += 1;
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
                databaseConnection.Close();
            }

            for (int i = 0, loopTo1 = billID.Length - 1; i <= loopTo1; i++)
            {
                try
                {
                    // We will search in bills if it belongs to a OrderAgreement. We take the Bill and OrderAgreement


                    SqlCommand command = new SqlCommand();
                    command.Connection = databaseConnection;
                    command.CommandType = CommandType.Text;

                    string commandText = "";
                    // A bill is dropped once its customer has any active agreement that is neither
                    // canceled nor terminated. Renewal is not checked here, and further rows only
                    // clear the slot again.
                    commandText = "SELECT OrderAgreement.OrderAgreementID " + "FROM Bill, OrderAgreement " + "WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    command.CommandText = String.Format(commandText, this.Name);
                    command.Parameters.AddWithValue("@BillID", billID[i] ?? "");
                    databaseConnection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    string orderAgreementID = "";
                    bool agreementIDexists = true;

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            orderAgreementID = reader["OrderAgreementID"].ToString();
                            billID[i] = "";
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
                    databaseConnection.Close();
                }
            }

            DateTime today = DateTime.Now;
            DateTime priceDate = DateTime.Now;
            DateTime cancelDate = DateTime.Now;
            // These four dates are recomputed for each agreement row; their initial DateTime.Now
            // values are never read.
            DateTime cancelCalcalation = DateTime.Now;

            string billIDOrderAgreementID = "";
            for (int i = 0, loopTo2 = billID.Length - 1; i <= loopTo2; i++)
            {
                // Only if a string has a value we will do something.
                if (!string.IsNullOrEmpty(billID[i]))
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = databaseConnection;
                        command.CommandType = CommandType.Text;

                        billIDOrderAgreementID = "";
                        // A surviving bill's customer has no agreement matching the previous step,
                        // so the active, non-terminated agreements returned here are those whose
                        // Canceled is not 'False'. When there are no rows, the bill is kept.
                        billIDOrderAgreementID = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        command.CommandText = String.Format(billIDOrderAgreementID, this.Name);
                        command.Parameters.AddWithValue("@BillID", billID[i]);
                        databaseConnection.Open();
                        SqlDataReader reader = command.ExecuteReader();

                        if (reader.HasRows)
                        {
                            // The check runs after each Read, so reading stops at the row
                            // following the one that cleared the bill.
                            while (reader.Read() && billID[i] != "")
                            {
                                // For example, StartDate 2019-06-01 with Length 24 gives a term
                                // end of 2021-06-01. A BillDate of 2021-05-01 is earlier, so the
                                // first test clears the bill.
                                today = Convert.ToDateTime(reader["StartDate"].ToString());
                                priceDate = today.AddMonths(Convert.ToInt16(reader["Length"].ToString()));
                                cancelDate = Convert.ToDateTime(reader["CancelDate"].ToString());
                                cancelCalcalation = cancelDate.AddMonths(Convert.ToInt16(reader["CancelTime"].ToString()));
                                // The two tests split on BillDate against priceDate, so at most
                                // one of them can clear the bill for a row. A bill survives a row
                                // only when BillDate is on or after the term end and the notice
                                // end is on or before BillDate.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) < priceDate)
                                {
                                    billID[i] = "";
                                }
                                // The term has ended, but the notice period runs past the bill
                                // date. The notice period ends CancelTime months after CancelDate.
                                // For example, a CancelDate of 2020-12-01 plus 3 months gives
                                // 2021-03-01. That is later than a bill date of 2021-02-01, so
                                // billing continues. A CancelDate of 2020-10-01 gives 2021-01-01
                                // and the bill is kept.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) >= priceDate && cancelCalcalation > Convert.ToDateTime(reader["BillDate"].ToString()))
                                {
                                    billID[i] = "";
                                }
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
                        databaseConnection.Close();
                    }
                }
            }

            // As in OLD_UpdateLastBills, one timestamp is shared by all updates in this pass.
            DateTime currentTime = DateTime.Now;
            int updateBill = 0;
            for (int i = 0, loopTo3 = billID.Length - 1; i <= loopTo3; i++)
            {
                // Only if a string has a value we will do something.
                if (!string.IsNullOrEmpty(billID[i]))
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = databaseConnection;
                        command.CommandType = CommandType.Text;

                        string commandText = "";
                        // The extra LastBill = 'False' condition leaves an already marked bill
                        // untouched, so ExecuteNonQuery returns 0 for it. The log entry after the
                        // finally is still written in that case.
                        commandText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        command.CommandText = String.Format(commandText, this.Name);
                        command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime) ?? "");
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@BillID", billID[i]);
                        databaseConnection.Open();

                        updateBill = command.ExecuteNonQuery();
                    }

                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }

                    finally
                    {
                        databaseConnection.Close();
                    }

                    // Insert Log
                    // Trans_Type, TableName, Key1
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billID[i]);
                }
            }

            // true covers a pass that marked bills as well as one where every candidate was
            // cleared or already marked.
            return true;
        }

        /// <summary>
        /// Calls GetBillAmountArray with the same billID and type and returns the element at
        /// position type. type is therefore both an argument and the index, and must lie within the
        /// bounds of what that call returns.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
        #endregion
    }
}

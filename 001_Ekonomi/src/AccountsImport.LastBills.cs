/*
 * Marks unbilled bills as the final bill of their customer's agreement by setting Bill.LastBill to
 * 'True', using either of two procedures. Each procedure counts candidate bills, sizes a string
 * array to that count and fills it with their BillIDs. It then runs filter passes that blank an
 * entry to the empty string when an agreement still runs or the bill date falls inside a term or
 * notice period. The IDs that remain are updated and logged one by one. Every query shares one
 * connection, opened and closed around each command, and a SqlException ends the procedure with
 * false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Ekonomi
{
    //===============================================================================================
    // MAIN FORM
    //===============================================================================================
    public partial class AccountsImport : Form
    {
        //----------------------------------------------
        // Update last bill
        //----------------------------------------------
        bool OLD_UpdateLastBills()
        {
            // Candidates are unbilled active bills posted, through AgreementPost, to an active,
            // unterminated agreement that is canceled or not renewing and has KeepBilling 'False'.
            // The method returns false when there are no candidates or a SQL error occurs, and
            // true once the update pass finishes, even if it updated no bill.
            bool success = true;

            // The empty SqlConnection is replaced at once by the one ConnectToDatabase returns.
            // That single object serves every later step, including the alias made further down.
            SqlConnection connection2 = new SqlConnection();
            connection2 = ConnectToDatabase(this.databaseConnection2);

            // SELECT [LastBill] = 0 // 1 = last bill, 0 = not last
            int ibills = 0;
            try
            {
                SqlCommand commandSelect = new SqlCommand();
                commandSelect.Connection = connection2;
                commandSelect.CommandType = CommandType.Text;

                string sqlSelect = "";
                // This WHERE clause must stay identical to the one in the fetch query below,
                // because the count fixes the length of the array that query fills. The count is
                // taken over join rows, so a bill posted on two qualifying agreements is counted
                // twice and later appears twice in the array.
                sqlSelect = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost " +
                    "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' " +
                    "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' " +
                    "AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                commandSelect.CommandText = string.Format(sqlSelect, this.Name);

                // The connection is opened just before execution and closed in finally. This lets
                // each later step reopen the same object.
                connection2.Open();
                SqlDataReader readerSelect = commandSelect.ExecuteReader();

                // COUNT yields one row, so this branch is normally taken even when the count is
                // zero.
                if (readerSelect.HasRows)
                {
                    readerSelect.Read();

                    // The count is read as text and converted, so 3 rows give ibills = 3.
                    ibills = Convert.ToInt32(readerSelect["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.SqlExceptionError(ex);
                success = false;
                return success;
            }
            finally
            {
                connection2.Close();
            }

            //----------------------------------------------
            // Get all the bills
            //----------------------------------------------
            if (ibills == 0)
            {
                // Zero candidates returns false, the same value a SQL error gives, and nothing is
                // written.
                return false;
            }

            // An empty string is the marker for "not a last bill". Every later pass skips blank
            // slots, so pre-filling them also covers slots the fetch leaves unfilled.
            String[] BillIDs = new String[ibills];
            for (int i = 0; i < BillIDs.Length; i++)
            {
                BillIDs[i] = "";
            }

            try
            {
                SqlCommand commandSqlGetBills = new SqlCommand();
                commandSqlGetBills.Connection = connection2;
                commandSqlGetBills.CommandType = System.Data.CommandType.Text;

                string sqlSelect = "";
                sqlSelect = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost " +
                    "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID " +
                    "AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                    "AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                commandSqlGetBills.CommandText = string.Format(sqlSelect, this.Name);

                connection2.Open();
                SqlDataReader readerSelect = commandSqlGetBills.ExecuteReader();

                // ibills is reused as the write index into BillIDs, starting again from the first
                // slot.
                ibills = 0;
                if (readerSelect.HasRows)
                {
                    while (readerSelect.Read())
                    {
                        // IDs are stored as strings and bound later as text parameters.
                        BillIDs[ibills] = readerSelect["BillID"].ToString();
                        ibills++;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.SqlExceptionError(ex);
                success = false;
                return success;
            }
            finally
            {
                connection2.Close();
            }

            //----------------------------------------------
            // Find all pairs where agreement is the last
            //  i.e. Canceled or Terminated
            //  and null all the other pairs
            //----------------------------------------------
            for (ibills = 0; ibills < BillIDs.Length; ibills++)
            {
                // Each bill gets its own command, parameter and open/close cycle, so one bill's
                // query cannot affect another's. A SQL error on any bill aborts the whole run
                // before any update.
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection2;
                    command.CommandType = System.Data.CommandType.Text;

                    string sqlString = "";

                    sqlString = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost " +
                        "WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID " +
                        "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

                    command.CommandText = string.Format(sqlString, this.Name);
                    // The bill ID is bound as a parameter instead of being placed in the SQL text.
                    command.Parameters.AddWithValue("@BillID", BillIDs[ibills]);

                    connection2.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    string iOrderAgreements = "";
                    success = true;
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            iOrderAgreements = reader["OrderAgreementID"].ToString();
                            // Any active, renewing, uncancelled, unterminated agreement posted to the bill
                            // removes the bill from the list.
                            BillIDs[ibills] = "";
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    success = false;
                    return success;
                }
                finally
                {
                    connection2.Close();
                }
            }

            //----------------------------------------------
            // Get CustomerID and StartDate
            //----------------------------------------------
            DateTime startdate = DateTime.Now;
            DateTime enddate = DateTime.Now;

            // Holds the customer of the bill being examined. It is overwritten for each surviving
            // bill before it is used.
            string iCustomerID2 = "";
            // This is the same connection object as connection2, not a second connection, so the
            // open/close pairing below still applies to it.
            SqlConnection connection = connection2;
            for (ibills = 0; ibills < BillIDs.Length; ibills++)
            {
                if (!(String.IsNullOrEmpty(BillIDs[ibills])))
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.Text;

                        string sqlString = "";

                        // A bill that survived the first filter is traced to its customer so that
                        // all of that customer's agreements can be checked.
                        sqlString = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                        command.CommandText = string.Format(sqlString, this.Name);
                        command.Parameters.AddWithValue("@BillID", BillIDs[ibills]);

                        connection.Open();
                        SqlDataReader readerCustomerID = command.ExecuteReader();

                        if (readerCustomerID.HasRows)
                        {
                            readerCustomerID.Read();
                            iCustomerID2 = readerCustomerID["CustomerID"].ToString();
                        }
                        else
                        {
                            // A bill without a customer row stops the run with false. No bill has
                            // been updated at this point, so nothing is left half done.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        success = false;
                        return success;
                    }
                    finally
                    {
                        connection.Close();
                    }

                    try
                    {
                        SqlCommand commandSelect = new SqlCommand();
                        commandSelect.Connection = connection;
                        commandSelect.CommandType = System.Data.CommandType.Text;

                        string sqlSelect = "";
                        // This reads every active, unterminated agreement of the customer, not
                        // only those posted to this bill. A single agreement that matches the test
                        // below is enough to exclude the bill.
                        sqlSelect = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID" +
                            " AND Active = 'True' AND Terminated = 'False'";

                        commandSelect.CommandText = string.Format(sqlSelect, this.Name);
                        commandSelect.Parameters.AddWithValue("@CustomerID", iCustomerID2);

                        connection.Open();
                        SqlDataReader readerSelect = commandSelect.ExecuteReader();

                        if (readerSelect.HasRows)
                        {
                            while (readerSelect.Read())
                            {
                                // The term end is StartDate plus Length months. For example, a
                                // start on the 10th with Length 12 ends on the 10th twelve months
                                // later. AddMonths moves a 31st to the 30th when the target month
                                // has only 30 days.
                                startdate = Convert.ToDateTime(readerSelect["StartDate"].ToString());
                                enddate = startdate.AddMonths(Convert.ToInt16(readerSelect["Length"].ToString()));

                                // The bill is kept off the list if the agreement's BillDate lies
                                // before the term end, or if that agreement has KeepBilling set.
                                // Later rows cannot restore an ID once it is blanked.
                                if (Convert.ToDateTime(readerSelect["BillDate"].ToString()) < enddate || Convert.ToBoolean(readerSelect["KeepBilling"].ToString()) == true)
                                {
                                    BillIDs[ibills] = "";
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        success = false;
                        return success;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            // One timestamp is taken before the loop, so every bill updated in this run gets the
            // same DateModified.
            DateTime dateModified = DateTime.Now;

            //----------------------------------------------
            // Update LastBill
            //----------------------------------------------
            for (ibills = 0; ibills < BillIDs.Length; ibills++)
            {
                // Only IDs that passed every filter reach the update.
                if (!(String.IsNullOrEmpty(BillIDs[ibills])))
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.Text;

                        string sqlString = "";
                        // This version sets LastBill whether or not the bill already had it, so a
                        // bill flagged earlier is stamped again with the new date and user.
                        sqlString = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified" +
                            ", UserModified = @UserModified WHERE BillID = @BillID";

                        command.CommandText = string.Format(sqlString, this.Name);
                        command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                        // A null user name is stored as an empty string, so the parameter is never
                        // null.
                        command.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@BillID", BillIDs[ibills]);

                        connection.Open();
                        // The affected-row count is not examined, and the log entry below is
                        // written either way.
                        int result = command.ExecuteNonQuery();
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        success = false;
                        return success;
                    }
                    finally
                    {
                        connection.Close();
                    }

                    // The log entry is written per bill after its connection is closed. An
                    // exception here is not a SqlException caught by this method.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", BillIDs[ibills]);
                }
            }

            // Reaching here means every pass completed without a SQL error.
            return true;
        }

        //----------------------------------------------
        // Update last bill
        //----------------------------------------------
        bool NewUpdateLastBills()
        {

            // This procedure takes candidates from Bill alone and excludes a bill when its
            // customer has any agreement still running. It applies a notice-period test on
            // CancelDate plus CancelTime, and it only updates bills whose LastBill is still
            // 'False'. Its return values match the other procedure: false for no candidates or a
            // SQL error, true after the update pass.
            SqlConnection connection2 = new SqlConnection();
            connection2 = ConnectToDatabase(this.databaseConnection2);

            // SELECT [LastBill] = 0 // 1 = last bill, 0 = not last
            int ibills = 0;
            try
            {
                SqlCommand commandSqlNumberOfBills = new SqlCommand();
                commandSqlNumberOfBills.Connection = connection2;
                commandSqlNumberOfBills.CommandType = CommandType.Text;

                string sqlNumberOfBillsSelect = "";
                // Without joins, each qualifying bill is counted once. This WHERE clause must
                // match the fetch query below, which fills an array of exactly this length.
                sqlNumberOfBillsSelect = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                commandSqlNumberOfBills.CommandText = string.Format(sqlNumberOfBillsSelect, this.Name);

                connection2.Open();
                SqlDataReader readerNumberOfBills = commandSqlNumberOfBills.ExecuteReader();

                if (readerNumberOfBills.HasRows)
                {
                    readerNumberOfBills.Read();

                    ibills = Convert.ToInt32(readerNumberOfBills["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                connection2.Close();
            }

            //----------------------------------------------
            // Get all the bills
            //----------------------------------------------
            if (ibills == 0)
            {
                // No candidates means nothing to update, so the method returns false before any
                // further query.
                return false;
            }

            String[] BillIDs = new String[ibills];
            for (int i = 0; i < BillIDs.Length; i++)
            {
                // Blank slots mean "excluded" for every later pass.
                BillIDs[i] = "";
            }

            try
            {
                SqlCommand commandSqlGetBills = new SqlCommand();
                commandSqlGetBills.Connection = connection2;
                commandSqlGetBills.CommandType = System.Data.CommandType.Text;

                string sqlGetBillsSelect = "";
                sqlGetBillsSelect = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                commandSqlGetBills.CommandText = string.Format(sqlGetBillsSelect, this.Name);

                connection2.Open();
                SqlDataReader readerGetBills = commandSqlGetBills.ExecuteReader();

                // The count variable is reset and reused as the write index into BillIDs.
                ibills = 0;
                if (readerGetBills.HasRows)
                {
                    while (readerGetBills.Read())
                    {
                        // Each row's BillID fills the next slot in fetch order.
                        BillIDs[ibills] = readerGetBills["BillID"].ToString();
                        ibills++;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                connection2.Close();
            }

            //----------------------------------------------
            // Find all pairs where agreement is the last
            //  i.e. Canceled or Terminated
            //  and null all the other pairs
            //----------------------------------------------
            for (ibills = 0; ibills < BillIDs.Length; ibills++)
            {
                // Each bill is checked in its own open/close cycle on the shared connection.
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection2;
                    command.CommandType = System.Data.CommandType.Text;

                    string sqlString = "";

                    // A bill is dropped if its customer has any active agreement that is neither
                    // canceled nor terminated. Unlike the procedure above, renewal status plays no
                    // part here.
                    sqlString = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement " +
                        "WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID " +
                        "AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    command.CommandText = string.Format(sqlString, this.Name);
                    command.Parameters.AddWithValue("@BillID", BillIDs[ibills]);

                    connection2.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    string iOrderAgreements = "";
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            iOrderAgreements = reader["OrderAgreementID"].ToString();
                            // One matching row is enough to blank the bill. Further rows only
                            // repeat the assignment.
                            BillIDs[ibills] = "";
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    connection2.Close();
                }
            }

            //----------------------------------------------
            // Get CustomerID and StartDate
            //----------------------------------------------
            DateTime startdate = DateTime.Now;
            DateTime enddate = DateTime.Now;

            for (ibills = 0; ibills < BillIDs.Length; ibills++)
            {

                // Bills blanked by the previous pass are skipped without a query.
                if (!(String.IsNullOrEmpty(BillIDs[ibills])))
                {
                    try
                    {
                        SqlCommand commandSelect = new SqlCommand();
                        commandSelect.Connection = connection2;
                        commandSelect.CommandType = System.Data.CommandType.Text;

                        string sqlSelect = "";

                        // The previous pass removed every bill whose customer has an active,
                        // unterminated agreement with Canceled 'False'. So the rows read here are
                        // agreements whose Canceled value is something other than 'False'.
                        sqlSelect = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement " +
                            "WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

                        commandSelect.CommandText = string.Format(sqlSelect, this.Name);
                        commandSelect.Parameters.AddWithValue("@BillID", BillIDs[ibills]);

                        connection2.Open();
                        SqlDataReader readerSelect = commandSelect.ExecuteReader();

                        if (readerSelect.HasRows)
                        {
                            while (readerSelect.Read())
                            {
                                // Once a row has excluded the bill, the remaining agreement rows
                                // cannot change the outcome, so the loop stops.
                                if (String.IsNullOrEmpty(BillIDs[ibills]))
                                    break;

                                startdate = Convert.ToDateTime(readerSelect["StartDate"].ToString());
                                // The term end is StartDate plus Length months. A start in month 1
                                // with Length 12 ends in month 13 counted from the same year, that
                                // is, month 1 of the next year.
                                enddate = startdate.AddMonths(Convert.ToInt16(readerSelect["Length"].ToString()));

                                DateTime canceldate = Convert.ToDateTime(readerSelect["CancelDate"].ToString());
                                // The notice period ends CancelTime months after CancelDate. For
                                // example, CancelDate on the 5th with CancelTime 3 gives the 5th
                                // three months later.
                                DateTime canceltime = canceldate.AddMonths(Convert.ToInt16(readerSelect["CancelTime"].ToString()));

                                // A bill dated before the agreement's term end is not the last
                                // one. For example, with a term ending in month 12, a bill dated
                                // in month 11 is blanked.
                                if (Convert.ToDateTime(readerSelect["BillDate"].ToString()) < enddate)
                                {
                                    BillIDs[ibills] = "";
                                }
                                // Past the term, the bill is still not final while its date falls
                                // inside a notice period that runs beyond the term end. Using the
                                // dates above, 1 Mar is later than a 15 Jan term end, so a bill
                                // dated before 1 Mar is kept off.
                                if (Convert.ToDateTime(readerSelect["BillDate"].ToString()) >= enddate && canceltime > enddate && Convert.ToDateTime(readerSelect["BillDate"].ToString()) < canceltime)
                                {
                                    BillIDs[ibills] = "";
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        connection2.Close();
                    }
                }
            }

            // A single timestamp is shared by every update in this pass.
            DateTime dateModified = DateTime.Now;

            //----------------------------------------------
            // Update LastBill
            //----------------------------------------------
            for (ibills = 0; ibills < BillIDs.Length; ibills++)
            {
                if (!(String.IsNullOrEmpty(BillIDs[ibills])))
                {
                    try
                    {
                        SqlCommand commandUpdate = new SqlCommand();
                        commandUpdate.Connection = connection2;
                        commandUpdate.CommandType = System.Data.CommandType.Text;

                        string sqlUpdate = "";
                        // The LastBill = 'False' condition leaves bills that are already flagged
                        // untouched, so their earlier DateModified and UserModified remain.
                        sqlUpdate = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified" +
                            ", UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";

                        commandUpdate.CommandText = string.Format(sqlUpdate, this.Name);
                        commandUpdate.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                        // A null user name is written as an empty string.
                        commandUpdate.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        commandUpdate.Parameters.AddWithValue("@BillID", BillIDs[ibills]);

                        connection2.Open();
                        // A bill that was already flagged affects zero rows here without raising
                        // an error.
                        int resultUpdate = commandUpdate.ExecuteNonQuery();
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        connection2.Close();
                    }

                    // The log entry is written for every surviving bill, including those whose
                    // update matched no row because they were already flagged.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", BillIDs[ibills]);
                }
            }

            // True means every query and update ran without a SqlException, whatever the number of
            // bills changed.
            return true;
        }

        /// <summary>
        /// The amount is taken from the array returned by GetBillAmountArray, using type as the
        /// index, so type must be a valid position in that array.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double[] amountArray = GetBillAmountArray(billID, type);

            return amountArray[type];
        }

    }
}

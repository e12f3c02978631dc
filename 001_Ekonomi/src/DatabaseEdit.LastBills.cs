/*
 * Marks unbilled bills as last bills when the agreements behind them are ending, in two variants
 * that share one pipeline. Each variant counts candidate bills, sizes a string array to that
 * count, fills it with bill IDs, then runs filtering passes that blank out every ID that must keep
 * billing, so an empty entry means the bill is dropped. Every step opens and closes the same
 * connection from ConnectToDatabase around a single command. The IDs still set get LastBill =
 * 'True' under one shared timestamp, and each is logged through InsertLogEntry. A SqlException
 * goes to SqlExceptionError and ends the run with false.
 */
using Ekonomi.Keys;

namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class DatabaseEdit : Form
    {
        /// <summary>
        /// Picks bills through the posts that tie them to agreements and keeps a bill only when its
        /// agreement is cancelled or not renewing, no active renewing agreement reaches it through
        /// its posts, and every active agreement of its customer has reached its term without
        /// KeepBilling. Returns false when nothing matches or a query fails, and true once the
        /// update loop ends, even if every key was cleared.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            Boolean ReturnValue = true;
            SqlConnection myConn = new SqlConnection();
            // The single connection is opened and closed around each command in turn, so at no
            // point do two readers share it.
            myConn = ConnectToDatabase(databaseConnection2);

            SqlCommand myCmd;
            SqlCommand myCmd2;
            SqlCommand myCmd3;
            SqlCommand myCmd4;
            SqlCommand myCmd5;
            SqlCommand myCmd6;

            SqlDataReader myReader;
            SqlDataReader myReader2;
            SqlDataReader myReader3;
            SqlDataReader myReader4;
            SqlDataReader myReader5;

            int FoundRows = 0;
            try
            {
                myCmd = new SqlCommand();
                myCmd.Connection = myConn;
                myCmd.CommandType = CommandType.Text;
                string sqlQuery = "";
                // Counts join rows rather than distinct bills, so a bill that is reached through
                // two active posts counts twice; the list query below repeats the same joins and
                // filters so that its rows fit the array.
                sqlQuery = "SELECT COUNT ("
                    + Tables.Bill.Name + "." + Bill.BillID
                    + ") AS 'COUNT' FROM "
                    + Tables.Bill.Name + ", " + Tables.OrderAgreement.Name + ", " + Tables.AgreementPost.Name
                    + " WHERE " + Tables.Bill.Name + "." + Bill.Active + " = 'True' AND " + Tables.Bill.Name + "." + Bill.Billed + " = 'False' AND " + Tables.Bill.Name + "." + Bill.BillID + " = " + Tables.AgreementPost.Name + "." +
                    Bill.BillID + " AND " + Tables.AgreementPost.Name + "." + AgreementPost.Active + " = 'True' AND " + Tables.AgreementPost.Name + "." + AgreementPost.OrderAgreementID + " = " +
                    Tables.OrderAgreement.Name + "." + OrderAgreement.OrderAgreementID +
                    " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Active + " = 'True' AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Terminated +
                    " = 'False' AND ( " + Tables.OrderAgreement.Name + "." + OrderAgreement.Canceled + " = 'True' OR " + Tables.OrderAgreement.Name + "." + OrderAgreement.Renew + " = 'False' ) AND " +
                    Tables.OrderAgreement.Name + "." + OrderAgreement.KeepBilling + " = 'False'";

                // string.Format replaces any {0} item in the assembled text with the form's Name.
                myCmd.CommandText = string.Format(sqlQuery, this.Name);

                myConn.Open();
                myReader = myCmd.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // The COUNT value is read back through its string form and parsed with
                    // Convert.ToInt32.
                    FoundRows = Convert.ToInt32(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                ReturnValue = false;
                return ReturnValue;
            }
            finally
            {
                myConn.Close();
            }

            // No candidates is reported as false before any update runs, the same result as a
            // failed query.
            if (FoundRows == 0) { return false; }

            // Every slot starts as an empty string, because the later passes treat an empty entry
            // as a dropped bill and skip it.
            string[] BillKeys = new string[FoundRows];
            for (int i = 0; i < BillKeys.Length; ++i)
            {
                BillKeys[i] = "";
            }
            try
            {
                myCmd2 = new SqlCommand();
                myCmd2.Connection = myConn;
                myCmd2.CommandType = CommandType.Text;
                string sqlQuery2 = "";
                sqlQuery2 = "SELECT " + Tables.Bill.Name + "." + Bill.BillID
                    + " FROM " + Tables.Bill.Name + ", " + Tables.OrderAgreement.Name + ", " + Tables.AgreementPost.Name
                    + " WHERE " + Tables.Bill.Name + "." + Bill.Active + " = 'True' AND " +
                    Tables.Bill.Name + "." + Bill.Billed + " = 'False' AND " + Tables.Bill.Name + "." + Bill.BillID + " = " + Tables.AgreementPost.Name + "." +
                    Bill.BillID + " AND " + Tables.AgreementPost.Name + "." + AgreementPost.Active + " = 'True' AND " + Tables.AgreementPost.Name + "." + AgreementPost.OrderAgreementID + " = " +
                    Tables.OrderAgreement.Name + "." + OrderAgreement.OrderAgreementID +
                    " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Active + " = 'True' AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Terminated +
                    " = 'False' AND ( " + Tables.OrderAgreement.Name + "." + OrderAgreement.Canceled + " = 'True' OR " + Tables.OrderAgreement.Name + "." + OrderAgreement.Renew + " = 'False' ) AND " +
                    Tables.OrderAgreement.Name + "." + OrderAgreement.KeepBilling + " = 'False'";

                myCmd2.CommandText = string.Format(sqlQuery2, this.Name);

                myConn.Open();
                myReader2 = myCmd2.ExecuteReader();
                // FoundRows is reset here and reused as the write index, so the IDs fill the array
                // in the order the reader returns them.
                FoundRows = 0;
                if (myReader2.HasRows)
                {
                    while (myReader2.Read())
                    {
                        BillKeys[FoundRows] = myReader2[Bill.BillID].ToString();
                        FoundRows = FoundRows + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                ReturnValue = false;
                return ReturnValue;
            }
            finally
            {
                myConn.Close();
            }
            // Clears any bill that still has an active, renewing agreement which is neither cancelled nor
            // terminated through its posts, because such a bill is not ending.
            for (int i = 0; i < BillKeys.Length; ++i)
            {
                try
                {
                    myCmd3 = new SqlCommand();
                    myCmd3.Connection = myConn;
                    myCmd3.CommandType = CommandType.Text;
                    string sqlQuery3 = "";
                    sqlQuery3 = "SELECT " + Tables.OrderAgreement.Name + "." + OrderAgreement.OrderAgreementID + " FROM " + Tables.Bill.Name + ", " + Tables.OrderAgreement.Name + ", " + Tables.AgreementPost.Name
                        + " WHERE " + Tables.Bill.Name + "." + Bill.BillID
                             + " = @BillID" + " AND " + Tables.Bill.Name + "." + Bill.BillID + " = " + Tables.AgreementPost.Name + "." + Bill.BillID
                             + " AND " + Tables.AgreementPost.Name + "." + AgreementPost.OrderAgreementID + " = " + Tables.OrderAgreement.Name + "." + OrderAgreement.OrderAgreementID + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Active
                             + " = 'True'" + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Canceled + " = 'False'" + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Renew + " = 'True'" + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Terminated + " = 'False'";
                    myCmd3.CommandText = string.Format(sqlQuery3, this.Name);
                    myCmd3.Parameters.AddWithValue("@BillID", BillKeys[i] ?? "");
                    myConn.Open();
                    myReader3 = myCmd3.ExecuteReader();
                    string foundOrderAgreementID = "";
                    if (myReader3.HasRows)
                    {
                        while (myReader3.Read())
                        {
                            foundOrderAgreementID = myReader3[OrderAgreement.OrderAgreementID].ToString();
                            // Any returned row clears the key; reading on does not restore it.
                            BillKeys[i] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    ReturnValue = false;
                    return ReturnValue;
                }
                finally
                {
                    myConn.Close();
                }
            }
            // These starting values are replaced by the values read from each agreement row before
            // they are compared.
            DateTime StartDate = System.DateTime.Now;
            DateTime Month = System.DateTime.Now;
            string customerID = "";
            for (int i = 0; i < BillKeys.Length; ++i)
            {
                // Only bills that passed the previous pass are looked up; a cleared key costs no
                // query here.
                if (!string.IsNullOrEmpty(BillKeys[i]))
                {
                    try
                    {
                        myCmd4 = new SqlCommand();
                        myCmd4.Connection = myConn;
                        myCmd4.CommandType = CommandType.Text;
                        string sqlQuery4 = "";
                        sqlQuery4 = "SELECT " + Bill.CustomerID + " FROM "
                             + Tables.Bill.Name
                             + " WHERE " + Tables.Bill.Name + "." + Bill.BillID + " = @BillID";
                        myCmd4.CommandText = string.Format(sqlQuery4, this.Name);
                        myCmd4.Parameters.AddWithValue("@BillID", BillKeys[i]);
                        myConn.Open();
                        myReader4 = myCmd4.ExecuteReader();
                        // A bill whose row cannot be found stops the whole run with false; because
                        // updates happen only after all filtering, no bill is marked in that case.
                        if (myReader4.HasRows)
                        {
                            myReader4.Read();
                            customerID = myReader4[Bill.CustomerID].ToString();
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
                        ReturnValue = false;
                        return ReturnValue;
                    }
                    finally
                    {
                        myConn.Close();
                    }
                    try
                    {
                        myCmd5 = new SqlCommand();
                        myCmd5.Connection = myConn;
                        myCmd5.CommandType = CommandType.Text;
                        string sqlQuery5 = "";
                        // Reads every active, non-terminated agreement of the customer, not only
                        // those linked to this bill, so one open agreement anywhere on the
                        // customer can keep the bill.
                        sqlQuery5 = "SELECT " + OrderAgreement.StartDate + ", " + OrderAgreement.Length + ", " + OrderAgreement.BillDate
                             + ", " + OrderAgreement.KeepBilling + " FROM "
                             + Tables.OrderAgreement.Name
                             + " WHERE " + Tables.OrderAgreement.Name + "." + OrderAgreement.CustomerID + " = @CustomerID" + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Active
                             + " = 'True'" + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Terminated + " = 'False'";
                        myCmd5.CommandText = string.Format(sqlQuery5, this.Name);
                        myCmd5.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        myConn.Open();
                        myReader5 = myCmd5.ExecuteReader();
                        if (myReader5.HasRows)
                        {
                            while (myReader5.Read())
                            {
                                // Values are converted through their string form with the current
                                // culture; a NULL column becomes an empty string, which
                                // Convert.ToDateTime and Convert.ToInt16 reject with a
                                // FormatException that the SqlException handler does not catch, so
                                // it leaves the method after the finally block closes the
                                // connection.
                                StartDate = Convert.ToDateTime(myReader5[OrderAgreement.StartDate].ToString());
                                Month = StartDate.AddMonths(Convert.ToInt16(myReader5[OrderAgreement.Length].ToString()));
                                // Clears the bill when the bill date falls before the end of the
                                // term or the agreement keeps billing. For example, Length 12
                                // gives Month twelve months after StartDate; a BillDate eleven
                                // months after the start is before Month and clears the bill,
                                // while one twelve months after the start keeps it unless
                                // KeepBilling is true.
                                if ((Convert.ToDateTime(myReader5[OrderAgreement.BillDate].ToString()) < Month) || Convert.ToBoolean(myReader5[OrderAgreement.KeepBilling].ToString()) == true)
                                {
                                    BillKeys[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        ReturnValue = false;
                        return ReturnValue;
                    }
                    finally
                    {
                        myConn.Close();
                    }
                }
            }
            // One timestamp is taken before the loop, so every bill marked in this run gets the
            // same DateModified.
            DateTime UpdateDateTime = System.DateTime.Now;
            // Bills are updated one at a time without a transaction, so a failure partway leaves
            // the bills already updated marked as last bills.
            for (int i = 0; i < BillKeys.Length; ++i)
            {
                if (!string.IsNullOrEmpty(BillKeys[i]))
                {
                    try
                    {
                        myCmd6 = new SqlCommand();
                        myCmd6.Connection = myConn;
                        myCmd6.CommandType = CommandType.Text;
                        string SqlString = "";
                        // The timestamp is inserted into the SQL text as a quoted string from
                        // ConvertToSqlDateTime, while the user name and bill ID go in as
                        // parameters.
                        SqlString = "UPDATE " + Tables.Bill.Name + " SET " + Bill.LastBill + " = 'True', " + Bill.DateModified + " = '" +
                            ConvertToSqlDateTime(UpdateDateTime) + "', " + Bill.UserModified + " = @UserModified WHERE " +
                            Bill.BillID + " = @BillID";
                        myCmd6.CommandText = string.Format(SqlString, this.Name);
                        myCmd6.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        myCmd6.Parameters.AddWithValue("@BillID", BillKeys[i]);
                        myConn.Open();
                        int rowsAffected7 = myCmd6.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        ReturnValue = false;
                        return ReturnValue;
                    }
                    finally
                    {
                        myConn.Close();
                    }
                    // The log entry is written after the connection is closed, and the number of
                    // affected rows is not checked first.
                    InsertLogEntry(SqlTransactionType.Update, Tables.Bill.Name, BillKeys[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Picks active bills that are not billed, terminated or set to Collect, drops any bill
        /// whose customer still has an active agreement that is not cancelled, and then checks term
        /// and notice period on the customer's remaining active, non-terminated agreements. Returns
        /// false when there are no candidates or a query fails, and true once the update loop ends.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(databaseConnection2);

            SqlCommand myCmd;
            SqlCommand myCmd2;
            SqlCommand myCmd3;
            SqlCommand myCmd5;
            SqlCommand myCmd6;

            SqlDataReader myReader;
            SqlDataReader myReader2;
            SqlDataReader myReader3;
            SqlDataReader myReader5;

            int FoundRows = 0;
            try
            {
                myCmd = new SqlCommand();
                myCmd.Connection = myConn;
                myCmd.CommandType = CommandType.Text;
                var sqlQuery = "";
                // Column names here are unqualified because only the Bill table is read; the list
                // query below uses the same four filters so that its rows fit the array.
                sqlQuery = "SELECT COUNT ("
                    + Tables.Bill.Name + "." + Bill.BillID
                    + ") AS 'COUNT' FROM "
                    + Tables.Bill.Name
                    + " WHERE "
                    + Bill.Active
                    + " = 'True' AND "
                    + Bill.Billed
                    + " = 'False' AND "
                    + Bill.Terminated
                    + " = 'False' AND "
                    + Bill.Collect
                    + " = 'False'";

                myCmd.CommandText = string.Format(sqlQuery, this.Name);

                myConn.Open();
                myReader = myCmd.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    FoundRows = Convert.ToInt32(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                var ReturnValue = false;
                return ReturnValue;
            }
            finally
            {
                myConn.Close();
            }

            // No candidates returns false before any later pass runs.
            if (FoundRows == 0) { return false; }

            // Empty strings mark bills dropped by the later passes, as in the method above.
            string[] BillKeys = new string[FoundRows];
            for (var i = 0; i < BillKeys.Length; ++i)
            {
                BillKeys[i] = "";
            }
            try
            {
                myCmd2 = new SqlCommand();
                myCmd2.Connection = myConn;
                myCmd2.CommandType = CommandType.Text;
                var sqlQuery2 = "";
                sqlQuery2 =
                    "SELECT " + Tables.Bill.Name + "." + Bill.BillID
                    + " FROM " + Tables.Bill.Name
                    + " WHERE "
                    + Tables.Bill.Name + "." + Bill.Active
                    + " = 'True' AND "
                    + Tables.Bill.Name + "." + Bill.Billed
                    + " = 'False' AND "
                    + Tables.Bill.Name + "." + Bill.Terminated
                    + " = 'False' AND "
                    + Tables.Bill.Name + "." + Bill.Collect
                    + " = 'False'";

                myCmd2.CommandText = string.Format(sqlQuery2, this.Name);

                myConn.Open();
                myReader2 = myCmd2.ExecuteReader();
                FoundRows = 0;
                if (myReader2.HasRows)
                {
                    while (myReader2.Read())
                    {
                        BillKeys[FoundRows] = myReader2[Bill.BillID].ToString();
                        FoundRows = FoundRows + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                var ReturnValue = false;
                return ReturnValue;
            }
            finally
            {
                myConn.Close();
            }
            // Agreements are matched to the bill through the customer ID, with no Renew check, so
            // any active, uncancelled, unterminated agreement of the customer clears the bill.
            for (int i = 0; i < BillKeys.Length; ++i)
            {
                try
                {
                    myCmd3 = new SqlCommand();
                    myCmd3.Connection = myConn;
                    myCmd3.CommandType = CommandType.Text;
                    string sqlQuery3 = "";
                    sqlQuery3 = "SELECT " + Tables.OrderAgreement.Name + "." + OrderAgreement.OrderAgreementID +
                                " FROM " + Tables.Bill.Name + ", " + Tables.OrderAgreement.Name
                                + " WHERE " + Tables.Bill.Name + "." + Bill.BillID
                                + " = @BillID" +
                                " AND " + Tables.Bill.Name + "." + Bill.CustomerID + " = " + Tables.OrderAgreement.Name + "." + OrderAgreement.CustomerID + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Active
                                + " = 'True'" + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Canceled + " = 'False'" + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Terminated + " = 'False'";
                    myCmd3.CommandText = string.Format(sqlQuery3, this.Name);
                    myCmd3.Parameters.AddWithValue("@BillID", BillKeys[i] ?? "");
                    myConn.Open();
                    myReader3 = myCmd3.ExecuteReader();
                    string foundOrderAgreementID = "";
                    if (myReader3.HasRows)
                    {
                        while (myReader3.Read())
                        {
                            foundOrderAgreementID = myReader3[OrderAgreement.OrderAgreementID].ToString();
                            BillKeys[i] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    var ReturnValue = false;
                    return ReturnValue;
                }
                finally
                {
                    myConn.Close();
                }
            }

            // These are replaced by the values of each row read below before any comparison uses
            // them.
            DateTime StartDate = System.DateTime.Now;
            DateTime Month = System.DateTime.Now;
            DateTime CancelDate = System.DateTime.Now;
            DateTime CancelMonth = System.DateTime.Now;

            for (var i = 0; i < BillKeys.Length; ++i)
            {
                if (!string.IsNullOrEmpty(BillKeys[i]))
                {
                    try
                    {
                        myCmd5 = new SqlCommand();
                        myCmd5.Connection = myConn;
                        myCmd5.CommandType = CommandType.Text;
                        var sqlQuery5 = "";
                        // The same customer join as the pass above, but without the Canceled
                        // filter, so the rows read here are the active, unterminated agreements
                        // that pass did not match.
                        sqlQuery5 = "SELECT " + Tables.OrderAgreement.Name + "." + OrderAgreement.StartDate + ", "
                            + Tables.OrderAgreement.Name + "." + OrderAgreement.Length + ", "
                            + Tables.OrderAgreement.Name + "." + OrderAgreement.BillDate + ", "
                            + Tables.OrderAgreement.Name + "." + OrderAgreement.CancelTime + ", "
                            + Tables.OrderAgreement.Name + "." + OrderAgreement.CancelDate +
                            " FROM "
                            + Tables.Bill.Name + ", " + Tables.OrderAgreement.Name
                          + " WHERE " + Tables.Bill.Name + "." + Bill.BillID + " = @BillID" +
                           " AND " + Tables.Bill.Name + "." + Bill.CustomerID + " = " + Tables.OrderAgreement.Name + "." + OrderAgreement.CustomerID +
                           " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Active + " = 'True'" + " AND " + Tables.OrderAgreement.Name + "." + OrderAgreement.Terminated + " = 'False'";
                        myCmd5.CommandText = string.Format(sqlQuery5, this.Name);
                        myCmd5.Parameters.AddWithValue("@BillID", BillKeys[i]);
                        myConn.Open();
                        myReader5 = myCmd5.ExecuteReader();
                        if (myReader5.HasRows)
                        {
                            // Reading stops as soon as the key is cleared, so later agreements of
                            // the same customer are not parsed.
                            while (myReader5.Read() && BillKeys[i] != "")
                            {
                                StartDate = Convert.ToDateTime(myReader5[OrderAgreement.StartDate].ToString());
                                Month = StartDate.AddMonths(Convert.ToInt16(myReader5[OrderAgreement.Length].ToString()));
                                // All four dates are parsed before either check, so an empty
                                // CancelDate or CancelTime throws a FormatException even when the
                                // term check alone would clear the bill; that exception is not a
                                // SqlException and leaves the method.
                                CancelDate = Convert.ToDateTime(myReader5[OrderAgreement.CancelDate].ToString());
                                CancelMonth = CancelDate.AddMonths(Convert.ToInt16(myReader5[OrderAgreement.CancelTime].ToString()));
                                // A bill survives only if, for every row, the bill date has
                                // reached the end of the term and the notice end is not after it.
                                // With Length 12, CancelDate ten months after the start and
                                // CancelTime 1, CancelMonth falls eleven months after the start,
                                // so a bill dated twelve months after the start is kept; with
                                // CancelTime 3 it falls at thirteen months and the bill is
                                // cleared.
                                if (Convert.ToDateTime(myReader5[OrderAgreement.BillDate].ToString()) < Month)
                                {
                                    BillKeys[i] = "";
                                }
                                // The term has been reached, but the notice period runs past the
                                // bill date, so billing continues. For example, a term ending
                                // 2023-06-01 with a notice period ending 2023-07-01 keeps a
                                // bill dated 2023-06-15.
                                if (Convert.ToDateTime(myReader5[OrderAgreement.BillDate].ToString()) >= Month && CancelMonth > Convert.ToDateTime(myReader5[OrderAgreement.BillDate].ToString()))
                                {
                                    BillKeys[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        var ReturnValue = false;
                        return ReturnValue;
                    }
                    finally
                    {
                        myConn.Close();
                    }
                }
            }
            // One timestamp for the whole loop gives every bill marked in this run the same
            // DateModified.
            DateTime UpdateDateTime = System.DateTime.Now;
            for (var i = 0; i < BillKeys.Length; ++i)
            {
                if (!string.IsNullOrEmpty(BillKeys[i]))
                {
                    try
                    {
                        myCmd6 = new SqlCommand();
                        myCmd6.Connection = myConn;
                        myCmd6.CommandType = CommandType.Text;
                        string SqlString = "";
                        SqlString = "UPDATE " + Tables.Bill.Name + " SET " + Bill.LastBill + " = 'True', " + Bill.DateModified + " = '" +
                            ConvertToSqlDateTime(UpdateDateTime) + "', " + Bill.UserModified + " = @UserModified WHERE " +
                            Bill.BillID + " = @BillID AND " + Bill.LastBill + " = 'False'";
                        myCmd6.CommandText = string.Format(SqlString, this.Name);
                        myCmd6.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        myCmd6.Parameters.AddWithValue("@BillID", BillKeys[i]);
                        myConn.Open();
                        int rowsAffected7 = myCmd6.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        var ReturnValue = false;
                        return ReturnValue;
                    }
                    finally
                    {
                        myConn.Close();
                    }
                    // The log entry is written for every key that reaches this point, whether or
                    // not the update changed a row.
                    InsertLogEntry(SqlTransactionType.Update, Tables.Bill.Name, BillKeys[i]);
                }
            }
            // True means the run finished without a query error, not that any bill was marked.
            return true;
        }
    }
}

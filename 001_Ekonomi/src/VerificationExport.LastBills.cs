/*
 * Marks unbilled bills as the last bill of their order agreement, in two variants, and reads a
 * single amount for a bill. Each variant counts the candidate bills, sizes a string array to that
 * count and fills it with their IDs. It then runs one query per bill and blanks out the ID of any
 * bill that an agreement still keeps billing, where an empty slot means "not a candidate". Finally
 * it sets LastBill on the IDs that remain and writes a log entry for each. One SqlConnection is
 * reused throughout: each step opens it and its finally block closes it. Any SqlException is
 * passed to SqlExceptionError and makes the method return false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class VerificationExport : Form
    {
        /// <summary>
        /// Returns false when there are no candidates or on the first SqlException, and true after
        /// the update pass, even if no ID survived. Each UPDATE runs on its own, with no
        /// transaction, so bills already updated stay marked if a later step fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OLD_UpdateLastBills()
        {
            // Never reassigned, so the KeepBilling comparison below simply tests for true.
            bool flag = true;
            // The same connection object serves every query in the method; the finally blocks
            // close it so the next step can open it again.
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            int num1 = 0;
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;
                string str1 = "";
                // A bill counts once per matching AgreementPost and agreement pair, so a bill
                // linked to two qualifying agreements adds two to the count. The ID query below
                // joins the same way, so the counts stay in step.
                string format1 = str1 + "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The text has no format placeholders, so Format returns it unchanged and Name
                // plays no part.
                sqlCommand1.CommandText = string.Format(format1, Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    num1 = Convert.ToInt32(sqlDataReader1["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            // No candidates gives false, the same value an SQL error gives.
            if (num1 == 0)
                return false;
            // The array is sized from the count, and every slot starts empty. Later passes treat
            // an empty string as "skip this bill".
            string[] strArray = new string[num1];
            for (int index = 0; index < strArray.Length; ++index)
                strArray[index] = "";
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string str2 = "";
                // Uses the same filter as the count, so the reader fills slots 0 to num1-1 in
                // order. With a count of 3, the three IDs land in slots 0, 1 and 2.
                string format2 = str2 + "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand2.CommandText = string.Format(format2, Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
                int num2 = 0;
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        strArray[num2] = sqlDataReader["BillID"].ToString();
                        ++num2;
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
                sqlConnection.Close();
            }
            // A bill stays a candidate only if none of its linked agreements is active,
            // renewing, uncancelled and not terminated. One such row is enough to rule it out. The value
            // read from the row is not used.
            for (int index = 0; index < strArray.Length; ++index)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str2 = "";
                    string format2 = str2 + "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    sqlCommand.CommandText = string.Format(format2, Name);
                    // The ID is bound as a string parameter, not put into the SQL text.
                    sqlCommand.Parameters.AddWithValue("@BillID", strArray[index]);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            sqlDataReader["OrderAgreementID"].ToString();
                            strArray[index] = "";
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
                    sqlConnection.Close();
                }
            }
            // Holds the customer of the bill being checked and is overwritten for each surviving
            // bill.
            string str4 = "";
            for (int index = 0; index < strArray.Length; ++index)
            {
                // Bills already ruled out by the renewal check are skipped, so only surviving IDs
                // cost the next two queries.
                if (!string.IsNullOrEmpty(strArray[index]))
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string str2 = "";
                        // Looks up the bill's customer, because the next query matches agreements
                        // by customer and not by bill.
                        string format2 = str2 + "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        sqlCommand.CommandText = string.Format(format2, Name);
                        sqlCommand.Parameters.AddWithValue("@BillID", strArray[index]);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            str4 = sqlDataReader["CustomerID"].ToString();
                        }
                        else
                        {
                            // A missing bill row stops the whole method with false. No UPDATE has
                            // run at this point, so nothing has been changed yet.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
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
                        sqlConnection.Close();
                    }
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string str2 = "";
                        // Fetches every active, unterminated agreement of the customer, including
                        // agreements not linked to this bill. Any one of them can clear the bill.
                        string format2 = str2 + "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        sqlCommand.CommandText = string.Format(format2, Name);
                        sqlCommand.Parameters.AddWithValue("@CustomerID", str4);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            while (sqlDataReader.Read())
                            {
                                // The agreement ends StartDate plus Length months. For example,
                                // Length 12 puts the end a year after the start, and a BillDate
                                // one month before that end clears the bill.
                                DateTime now3 = Convert.ToDateTime(sqlDataReader["StartDate"].ToString());
                                DateTime dateTime = now3.AddMonths(Convert.ToInt16(sqlDataReader["Length"].ToString()));
                                // A bill survives only when, for every such agreement, BillDate is
                                // on or after the end and KeepBilling is false. An unparsable
                                // date, Length or flag throws a FormatException, which the
                                // SqlException handler does not catch.
                                if (Convert.ToDateTime(sqlDataReader["BillDate"].ToString()) < dateTime || Convert.ToBoolean(sqlDataReader["KeepBilling"].ToString()) == flag)
                                    strArray[index] = "";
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
                        sqlConnection.Close();
                    }
                }
            }
            // One timestamp is taken before the loop, so every bill updated in this run gets the
            // same DateModified.
            DateTime now4 = DateTime.Now;
            for (int index = 0; index < strArray.Length; ++index)
            {
                if (!string.IsNullOrEmpty(strArray[index]))
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string str2 = "";
                        // Sets LastBill whatever its current value. The affected-row count in num2
                        // is not read afterwards.
                        string format2 = str2 + "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        sqlCommand.CommandText = string.Format(format2, Name);
                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now4));
                        // Uses an empty string when the user name is null.
                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@BillID", strArray[index]);
                        sqlConnection.Open();
                        int num2 = sqlCommand.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    // Logged after the connection closes, once for each bill that reached the
                    // UPDATE.
                    InsertLogEntry(VerificationExport.SqlTransactionType.Update, "Bill", strArray[index]);
                }
            }
            return true;
        }

        /// <summary>
        /// Chooses candidates from Bill columns alone (Terminated, Collect) and not through
        /// AgreementPost. It matches agreements by the bill's customer, and on top of the end date
        /// it checks when a cancellation takes effect. Its return values follow the same rules as
        /// OLD_UpdateLastBills.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool NewUpdateLastBills()
        {
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            int count = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string query = "";
                // Reads only the Bill table, so each qualifying bill counts exactly once.
                query = "SELECT COUNT (Bill.BillID) AS \'COUNT\' FROM Bill WHERE Bill.Active = \'True\' AND Bill.Billed = \'False\' AND Bill.Terminated = \'False\' AND Bill.Collect = \'False\'";
                cmd.CommandText = string.Format(query, this.Name);
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    count = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                conn.Close();
            }
            // With zero candidates the method returns false before it allocates anything.
            if (count == 0)
            {
                return false;
            }
            string[] billIDs = new string[count];
            // loopTo is Length-1 and the test is inclusive, so every slot is blanked.
            for (int i = 0, loopTo = billIDs.Length - 1; i <= loopTo; i++)
                billIDs[i] = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = \'True\' AND Bill.Billed = \'False\' AND Bill.Terminated = \'False\' AND Bill.Collect = \'False\'";
                cmd.CommandText = string.Format(query, this.Name);
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                // count is reset and reused as the write index into billIDs.
                count = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        billIDs[count] = reader["BillID"].ToString();
                        count += 1;
                    }
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                conn.Close();
            }
            for (int i = 0, loopTo1 = billIDs.Length - 1; i <= loopTo1; i++)
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    string query = "";
                    // Any active, uncancelled, unterminated agreement of the same customer rules
                    // the bill out, whether or not it renews. Renew is not checked here.
                    query = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = \'True\' AND OrderAgreement.Canceled = \'False\' AND OrderAgreement.Terminated = \'False\'";
                    cmd.CommandText = string.Format(query, this.Name);
                    cmd.Parameters.AddWithValue("@BillID", billIDs[i]);
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    var orderAgreementId = "";
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            {
                                // The ID is stored in a local that is not used after the loop.
                                // Only the blanking of the slot matters.
                                orderAgreementId = reader["OrderAgreementID"].ToString();
                            }
                            {
                                billIDs[i] = "";
                            }
                        }
                    }
                }
                catch (SqlException sqlex)
                {
                    SqlExceptionError(sqlex);
                    return false;
                }
                finally
                {
                    conn.Close();
                }
            }
            // Only the first value of startDate is DateTime.Now. Each agreement row overwrites it.
            DateTime startDate = DateTime.Now;
            for (int i = 0, loopTo2 = billIDs.Length - 1; i <= loopTo2; i++)
            {
                if (!string.IsNullOrEmpty(billIDs[i]))
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        string query = "";
                        // Unlike the previous query, this one also returns cancelled agreements,
                        // since their cancellation timing decides whether billing has ended.
                        query = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = \'True\' AND OrderAgreement.Terminated = \'False\'";
                        cmd.CommandText = string.Format(query, this.Name);
                        cmd.Parameters.AddWithValue("@BillID", billIDs[i]);
                        conn.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        if (reader.HasRows)
                        {
                            // Reading stops as soon as the bill has been cleared, so the remaining
                            // agreements of that customer are not checked.
                            while (reader.Read() && billIDs[i] != "")
                            {
                                startDate = Convert.ToDateTime(reader["StartDate"].ToString());
                                var endDate = startDate.AddMonths(Convert.ToInt16(reader["Length"].ToString()));
                                // The cancellation takes effect CancelTime months after
                                // CancelDate. For example, a CancelTime of 3 that lands after
                                // BillDate clears the bill, while one that lands on or before
                                // BillDate keeps it. A null CancelDate or CancelTime reads as an
                                // empty string, and the conversion then throws a FormatException.
                                var cancelDate = Convert.ToDateTime(reader["CancelDate"].ToString()).AddMonths(Convert.ToInt16(reader["CancelTime"].ToString()));
                                // A BillDate still inside StartDate plus Length months means the
                                // agreement period is still running, so this is not the last bill.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) < endDate)
                                {
                                    billIDs[i] = "";
                                }
                                // The end has passed, but the notice period runs beyond the bill
                                // date, so billing continues. A bill survives only when BillDate is
                                // on or after the end and the cancellation takes effect no later
                                // than BillDate.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) >= endDate && cancelDate > Convert.ToDateTime(reader["BillDate"].ToString()))
                                {
                                    billIDs[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            // A second timestamp, taken after the filtering, is shared by all UPDATEs in this
            // pass.
            var dateModified2 = DateTime.Now;
            for (int i = 0, loopTo3 = billIDs.Length - 1; i <= loopTo3; i++)
            {
                if (!string.IsNullOrEmpty(billIDs[i]))
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        string query = "";
                        // The LastBill = 'False' condition leaves bills that are already marked
                        // unchanged. The log call below still runs for every surviving ID,
                        // whatever the affected-row count.
                        query = "UPDATE Bill SET LastBill = \'True\', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = \'False\'";
                        cmd.CommandText = string.Format(query, this.Name);
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified2));
                        cmd.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@BillID", billIDs[i]);
                        conn.Open();
                        int returnValue = cmd.ExecuteNonQuery();
                    }
                    catch (SqlException sqlex)
                    {
                        SqlExceptionError(sqlex);
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                    // One log entry is written for each surviving ID, after its connection is
                    // closed.
                    InsertLogEntry(VerificationExport.SqlTransactionType.Update, "Bill", billIDs[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// type is both passed to GetBillAmountArray and used as the index into the array it
        /// returns. A type outside that array's bounds throws IndexOutOfRangeException.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return this.GetBillAmountArray(billID, type)[type];
        }
    }
}

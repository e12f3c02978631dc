/*
 * Marks open bills as final (LastBill = 'True') when the customer's order agreements show that no
 * further billing follows, and reads a single bill amount by index. Both marking methods run the
 * same pipeline. They count candidate bills, size a string array of BillIDs from that count, and
 * run per-bill queries that blank out the slots of bills that must keep billing. They then update
 * and log each slot that still holds an ID. An empty string in the array is the shared "excluded"
 * marker, so each later pass skips blank slots. Every query reuses one SqlConnection object that
 * is opened before each command and closed in finally, and any SqlException goes to
 * SqlExceptionError with a false result.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Management;

namespace Ekonomi
{
    public partial class CurrencyList : Form
    {
        /// <summary>
        /// Candidates are bills linked through AgreementPost to an active, unterminated agreement
        /// that is canceled or not renewing and has KeepBilling false. A bill is kept only if no
        /// linked agreement still renews and no agreement of its customer is inside its term or set
        /// to keep billing. The method returns false when nothing is counted or on a SQL error, and
        /// true otherwise, even when every candidate was filtered out.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // Compared with the KeepBilling column below, so a true value there excludes the bill.
            var flag = true;
            var sqlConnection = new SqlConnection(); // Control variable holding the database connection
            // The SqlConnection created above is replaced at once by the one ConnectToDatabase
            // returns. This object is opened and closed again for every command in the method.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            int num = 0; // Integer variable for database row count
            try
            {
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                // Query to check the number of bills to update in database
                var text = "";
                text = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

                // The query text has no format placeholders, so Format with the form's Name leaves
                // it as written.
                sqlCommand.CommandText = string.Format(text, Name);
                sqlConnection.Open();
                var sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // COUNT returns one row even when nothing matches, so num reads 0 rather than
                    // staying unset when no bill qualifies.
                    num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                // Closing here also ends the open reader, which the next Open on the same
                // connection object needs.
                sqlConnection.Close();
            }
            // Zero candidates returns false, the same result as a SQL error, so the return value
            // alone does not separate the two cases.
            if (num == 0)
            {
                return false;
            }
            // There is one slot per counted bill. Slots start empty, which later passes read as
            // "skip", so any slot the next query leaves unfilled is ignored.
            var array = new string[num];
            int i;
            for (i = 0; i < array.Length; i++)
            {
                array[i] = "";
            }
            try
            {
                var sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                var text2 = "";

                // Query to get database rows
                text2 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand2.CommandText = string.Format(text2, Name);
                sqlConnection.Open();
                var sqlDataReader2 = sqlCommand2.ExecuteReader();
                // num is reused as the write index into array. The WHERE clause repeats the count
                // query so the returned rows line up with the counted slots.
                num = 0;
                if (sqlDataReader2.HasRows)
                {
                    while (sqlDataReader2.Read())
                    {
                        array[num] = sqlDataReader2["BillID"].ToString();
                        num++;
                    }
                }
            }
            catch (SqlException ex2)
            {
                SqlExceptionError(ex2);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Check if current bill has no orderagreement ID attached
            for (int j = 0; j < array.Length; j++)
            {
                try
                {
                    var sqlCommand3 = new SqlCommand();
                    sqlCommand3.Connection = sqlConnection;
                    sqlCommand3.CommandType = CommandType.Text;
                    var text3 = "";
                    // A linked agreement that is active, not canceled, not terminated and set to
                    // renew means billing continues, so any matching row blanks the bill's slot.
                    text3 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    sqlCommand3.CommandText = string.Format(text3, Name);
                    sqlCommand3.Parameters.AddWithValue("@BillID", array[j]);
                    sqlConnection.Open();
                    var sqlDataReader3 = sqlCommand3.ExecuteReader();
                    if (sqlDataReader3.HasRows)
                    {
                        while (sqlDataReader3.Read())
                        {
                            sqlDataReader3["OrderAgreementID"].ToString();
                            // Blanking marks the bill as excluded. Once blanked, a slot is never
                            // refilled, and the later loops skip it through IsNullOrEmpty.
                            array[j] = "";
                        }
                    }
                }
                catch (SqlException ex3)
                {
                    SqlExceptionError(ex3);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            // The initial value is overwritten by each agreement row read below.
            var startDate = DateTime.Now;
            var text6 = "";
            for (var k = 0; k < array.Length; k++)
            {
                // Only bills that survived the renewal check are looked up.
                if (!string.IsNullOrEmpty(array[k]))
                {
                    try
                    {
                        var sqlCommand4 = new SqlCommand();
                        sqlCommand4.Connection = sqlConnection;
                        sqlCommand4.CommandType = CommandType.Text;
                        var text7 = "";
                        text7 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        sqlCommand4.CommandText = string.Format(text7, Name);
                        sqlCommand4.Parameters.AddWithValue("@BillID", array[k]);
                        sqlConnection.Open();
                        var sqlDataReader4 = sqlCommand4.ExecuteReader();
                        if (sqlDataReader4.HasRows)
                        {
                            sqlDataReader4.Read();
                            // text6 holds this bill's CustomerID and is passed to the agreement
                            // query just below.
                            text6 = sqlDataReader4["CustomerID"].ToString();
                        }
                        else
                        {
                            // A candidate without a Bill row ends the whole run with false after
                            // the message. Updates only happen in the final loop, so no bill is
                            // marked in that case.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                    catch (SqlException ex4)
                    {
                        SqlExceptionError(ex4);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    try
                    {
                        var sqlCommand5 = new SqlCommand();
                        sqlCommand5.Connection = sqlConnection;
                        sqlCommand5.CommandType = CommandType.Text;
                        var text8 = "";
                        // This reads every active, unterminated agreement of the customer, not
                        // only the one linked to the bill.
                        text8 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        sqlCommand5.CommandText = string.Format(text8, Name);
                        sqlCommand5.Parameters.AddWithValue("@CustomerID", text6);
                        sqlConnection.Open();
                        var sqlDataReader5 = sqlCommand5.ExecuteReader();
                        if (sqlDataReader5.HasRows)
                        {
                            while (sqlDataReader5.Read())
                            {
                                startDate = Convert.ToDateTime(sqlDataReader5["StartDate"].ToString());
                                // The term end is StartDate plus Length months. For example, a
                                // start in month 1 with Length 12 gives an end in month 13.
                                var dateTime = startDate.AddMonths(Convert.ToInt16(sqlDataReader5["Length"].ToString()));
                                // A BillDate before the term end (month 10 against month 13
                                // above), or KeepBilling true on any of the customer's agreements,
                                // blanks the slot. One matching row is enough.
                                if (Convert.ToDateTime(sqlDataReader5["BillDate"].ToString()) < dateTime || Convert.ToBoolean(sqlDataReader5["KeepBilling"].ToString()) == flag)
                                {
                                    array[k] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex5)
                    {
                        SqlExceptionError(ex5);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
            }
            // One timestamp taken after all checks is written as DateModified on every bill marked
            // in this run.
            var endDate = DateTime.Now;
            for (var l = 0; l < array.Length; l++)
            {
                if (!string.IsNullOrEmpty(array[l]))
                {
                    try
                    {
                        var sqlCommand6 = new SqlCommand();
                        sqlCommand6.Connection = sqlConnection;
                        sqlCommand6.CommandType = CommandType.Text;
                        var text9 = "";
                        // DateModified is built into the SQL text from ConvertToSqlDateTime, while
                        // the user name and BillID are passed as parameters.
                        text9 = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(endDate) + "', UserModified = @UserModified WHERE BillID = @BillID";
                        sqlCommand6.CommandText = string.Format(text9, Name);
                        // A null user name is stored as an empty string.
                        sqlCommand6.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlCommand6.Parameters.AddWithValue("@BillID", array[l]);
                        sqlConnection.Open();
                        var num2 = sqlCommand6.ExecuteNonQuery();
                    }
                    catch (SqlException ex6)
                    {
                        SqlExceptionError(ex6);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    // The log entry is written after the connection is closed, once for each bill
                    // sent to the UPDATE.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", array[l]);
                }
            }
            // Returns true even if every slot was blanked and nothing was updated.
            return true;
        }

        /// <summary>
        /// Updates all bills in table Bill to set lastbill to "True" if they have a date mark last month or earlier.
        /// </summary>
        /// <returns> Returns true if the function was successfully completed or false with an connection error. </returns>
        private bool NewUpdateLastBills()
        {
            // Unlike the AgreementPost-based selection above, candidates come from Bill's own
            // flags (Active, not Billed, not Terminated, not Collect). Agreements are matched to a
            // bill through its CustomerID.
            var sqlConnection = new SqlConnection(); // Control variable holding the database connection
            sqlConnection = ConnectToDatabase(databaseConnection2);
            int num = 0; // Integer variable for database row count
            try
            {
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                // Query to check the number of bills to update in database
                var text = "";
                // This filter must match the BillID query below, because the array is sized from
                // this count.
                text = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                sqlCommand.CommandText = string.Format(text, Name);
                sqlConnection.Open();
                var sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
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
            if (num == 0)
            {
                // As in the method above, an empty result and a SQL error both return false.
                return false;
            }
            // Array for BillID of all bills that are to be updated
            var array = new string[num];
            int i;
            for (i = 0; i < array.Length; i++)
            {
                array[i] = "";
            }
            try
            {
                var sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                var text2 = "";

                // Query to get database rows
                text2 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                sqlCommand2.CommandText = string.Format(text2, Name);
                sqlConnection.Open();

                var sqlDataReader2 = sqlCommand2.ExecuteReader();
                // num now serves as the write index for the BillIDs read below.
                num = 0;
                if (sqlDataReader2.HasRows)
                {
                    while (sqlDataReader2.Read())
                    {
                        array[num] = sqlDataReader2["BillID"].ToString();
                        num++;
                    }
                }
            }
            catch (SqlException ex2)
            {
                SqlExceptionError(ex2);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Check if current bill has no orderagreement ID attached, and is not supposed to be billed anymore
            for (var j = 0; j < array.Length; j++)
            {
                try
                {
                    var sqlCommand3 = new SqlCommand();
                    sqlCommand3.Connection = sqlConnection;
                    sqlCommand3.CommandType = CommandType.Text;
                    var text3 = "";
                    // Any active, uncanceled, unterminated agreement of the bill's customer blanks
                    // the slot, whatever its renewal setting. Only bills whose customer has no
                    // such agreement stay in the array.
                    text3 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    sqlCommand3.CommandText = string.Format(text3, Name);
                    sqlCommand3.Parameters.AddWithValue("@BillID", array[j]);
                    sqlConnection.Open();
                    var sqlDataReader3 = sqlCommand3.ExecuteReader();
                    if (sqlDataReader3.HasRows)
                    {
                        while (sqlDataReader3.Read())
                        {
                            sqlDataReader3["OrderAgreementID"].ToString();
                            array[j] = "";
                        }
                    }
                }
                catch (SqlException ex3)
                {
                    SqlExceptionError(ex3);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            // Get the last day the agreement is valid for, and if date it marked for atleast one month after that, LastBill is true
            var startDate = DateTime.Now;
            // The remaining bills have no active, uncanceled, unterminated agreement, so the query
            // below finds only their canceled active agreements.
            for (var k = 0; k < array.Length; k++)
            {
                if (!string.IsNullOrEmpty(array[k]))
                {
                    try
                    {
                        var sqlCommand4 = new SqlCommand();
                        sqlCommand4.Connection = sqlConnection;
                        sqlCommand4.CommandType = CommandType.Text;
                        var text7 = "";
                        text7 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        sqlCommand4.CommandText = string.Format(text7, Name);
                        sqlCommand4.Parameters.AddWithValue("@BillID", array[k]);
                        sqlConnection.Open();
                        var sqlDataReader4 = sqlCommand4.ExecuteReader();
                        if (sqlDataReader4.HasRows)
                        {
                            // Reading stops as soon as the slot is blanked, so the customer's
                            // remaining agreements are not examined.
                            while (sqlDataReader4.Read() && array[k] != "")
                            {
                                startDate = Convert.ToDateTime(sqlDataReader4["StartDate"].ToString());
                                var dateTime = startDate.AddMonths(Convert.ToInt16(sqlDataReader4["Length"].ToString()));
                                // The notice end is CancelDate plus CancelTime months.
                                var dateTime3 = Convert.ToDateTime(sqlDataReader4["CancelDate"].ToString());
                                var dateTime4 = dateTime3.AddMonths(Convert.ToInt16(sqlDataReader4["CancelTime"].ToString()));
                                // Worked case: a start in month 1 with Length 12 ends the term in
                                // month 13, and a BillDate in month 10 blanks the slot here. A
                                // BillDate in month 14 with CancelDate in month 12 and CancelTime
                                // 3 gives a notice end in month 15, so the next test blanks it.
                                // With CancelTime 1 (month 13), the ID stays and the bill is
                                // marked.
                                if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) < dateTime)
                                {
                                    array[k] = "";
                                }
                                // If the agreement has ended by the bill date but the notice
                                // period runs past the bill date, billing continues, so the
                                // bill is not final.
                                if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) >= dateTime && dateTime4 > Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()))
                                {
                                    array[k] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex4)
                    {
                        SqlExceptionError(ex4);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
            }
            // A single timestamp is shared by every bill marked in this run.
            var endDate = DateTime.Now;
            for (var l = 0; l < array.Length; l++)
            {
                if (!string.IsNullOrEmpty(array[l]))
                {
                    try
                    {
                        var sqlCommand6 = new SqlCommand();
                        sqlCommand6.Connection = sqlConnection;
                        sqlCommand6.CommandType = CommandType.Text;
                        var text9 = "";
                        // The extra LastBill = 'False' condition leaves bills that are already
                        // marked unchanged, including their DateModified and UserModified.
                        text9 = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(endDate) + "', UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        sqlCommand6.CommandText = string.Format(text9, Name);
                        sqlCommand6.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlCommand6.Parameters.AddWithValue("@BillID", array[l]);
                        sqlConnection.Open();
                        var num2 = sqlCommand6.ExecuteNonQuery();
                    }
                    catch (SqlException ex6)
                    {
                        SqlExceptionError(ex6);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    // A log entry is written for every remaining ID, including those the LastBill
                    // guard left unchanged.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", array[l]);
                }
            }
            // Returns true even when no slot survived the checks.
            return true;
        }

        /// <summary>
        /// Uses GetBillAmountArray to get billamount for the specific bill.
        /// </summary>
        /// <param name="billID"> BillID of the bill to have amount retrieved. </param>
        /// <param name="type"> Index of the amount to return from the bill's amount array. </param>
        /// <returns> Returns the double value of the bill's amount. </returns>
        private double GetBillAmount(string billID, short type)
        {
            // type is passed to GetBillAmountArray and is also used as the index into the array it
            // returns, so it must be a valid position in that array.
            return GetBillAmountArray(billID, type)[type];
        }
    }
}

/*
 * Flags unbilled bills as the last bill for their customer's agreements. It builds a list of
 * candidate BillIDs and narrows it with a series of SQL queries. Each method first counts the
 * candidates to size a string array and fills it with BillIDs. Later checks blank out entries that
 * fail, so an empty string means the bill was dropped. Each surviving bill gets LastBill set to
 * true, and a log entry follows. OLD_UpdateLastBills links bills to agreements through
 * AgreementPost rows, while NewUpdateLastBills links them through the bill's CustomerID and also
 * weighs the cancellation notice period; one connection object is reopened and closed around every
 * single command.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Drawing.Printing;
    using System.Web;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class StatisticsSQL : Form
    {
        /// <summary>
        /// Returns false when there are no candidates, when any query throws a SqlException (after
        /// it is reported through SqlExceptionError), or when a candidate bill has no customer row.
        /// Otherwise it returns true, even if every candidate was dropped. Each UPDATE runs on its
        /// own with no transaction, so bills flagged before an early return stay flagged in the
        /// database.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // Stays true for the whole method and is compared against KeepBilling later, so that
            // test reads as "KeepBilling is true".
            bool flag4 = true;
            // The connection from ConnectToDatabase is opened and closed around each command below
            // instead of being held open for the whole run.
            SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                string str = "";
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;
                command.CommandType = CommandType.Text;
                // Counts unbilled active bills attached through AgreementPost to an active,
                // unterminated agreement that is either canceled or not renewing and does not keep
                // billing. The text has no {0} placeholder, so string.Format with this.Name
                // returns it unchanged here and in every later query.
                str = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                command.CommandText = string.Format(str, this.Name);
                connection2.Open();
                SqlDataReader reader3 = command.ExecuteReader();
                int num2 = 0;
                if (reader3.HasRows)
                {
                    reader3.Read();
                    // COUNT works on join rows, so a bill linked to several matching agreements is
                    // counted once per link. The second query returns the same rows, so the array
                    // can hold the same BillID more than once.
                    num2 = Convert.ToInt32(reader3["COUNT"].ToString());
                }
                // The reader and the connection are closed before the second query, which reopens
                // the same connection object.
                reader3.Close();
                connection2.Close();
                // With no candidates the method stops at once and reports false, before any bill
                // is touched.
                if (num2 == 0)
                {
                    return false;
                }
                // Every slot starts as an empty string, the marker the later loops read as "not a
                // last bill", so any slot left unfilled is also skipped.
                string[] strArray = new string[num2];
                for (int i = 0; i < strArray.Length; i++)
                {
                    strArray[i] = "";
                }
                try
                {
                    SqlCommand command2 = new SqlCommand();
                    command2.Connection = connection2;
                    command2.CommandType = CommandType.Text;
                    // Uses the same filter and joins as the count, so it yields the rows the array
                    // was sized for, one BillID per row.
                    str = "SELECT Bill.BillID " +
                        "FROM Bill, OrderAgreement, AgreementPost " +
                        "WHERE Bill.Active = 'True' " +
                        "AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID " +
                        "AND AgreementPost.Active = 'True' " +
                        "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                        "AND OrderAgreement.Active = 'True' " +
                        "AND OrderAgreement.Terminated = 'False' " +
                        "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                        "AND OrderAgreement.KeepBilling = 'False'";
                    command2.CommandText = string.Format(str, this.Name);
                    connection2.Open();
                    SqlDataReader reader2 = command2.ExecuteReader();
                    // num2 restarts at zero and now serves as the write index into strArray.
                    num2 = 0;
                    if (reader2.HasRows)
                    {
                        while (reader2.Read())
                        {
                            strArray[num2] = reader2["BillID"].ToString();
                            num2++;
                        }
                    }
                }
                catch (SqlException exception)
                {
                    // A failure here is reported and ends the run before any bill has been
                    // changed.
                    this.SqlExceptionError(exception);
                    return false;
                }
                finally
                {
                    connection2.Close();
                }
                // Any active, renewing, non-canceled, non-terminated agreement linked to the bill clears it
                // from the list.
                for (int j = 0; j < strArray.Length; j++)
                {
                    try
                    {
                        SqlCommand command3 = new SqlCommand();
                        command3.Connection = connection2;
                        command3.CommandType = CommandType.Text;
                        str = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                        command3.CommandText = string.Format(str, this.Name);
                        command3.Parameters.AddWithValue("@BillID", strArray[j]);
                        connection2.Open();
                        SqlDataReader reader = command3.ExecuteReader();
                        if (reader.HasRows)
                        {
                            // Any returned row clears the slot; the loop only drains the reader.
                            while (reader.Read())
                            {
                                strArray[j] = "";
                            }
                        }
                    }
                    catch (SqlException exception5)
                    {
                        this.SqlExceptionError(exception5);
                        return false;
                    }
                    finally
                    {
                        connection2.Close();
                    }
                }
                // Both values are placeholders: now is overwritten with each agreement's
                // StartDate, and time2 is reset just before the updates.
                DateTime now = DateTime.Now;
                DateTime time2 = DateTime.Now;
                str = "";
                string selectCustomerID = "";
                for (int k = 0; k < strArray.Length; k++)
                {
                    if (!string.IsNullOrEmpty(strArray[k]))
                    {
                        try
                        {
                            SqlCommand command4 = new SqlCommand();
                            command4.Connection = connection2;
                            command4.CommandType = CommandType.Text;
                            // The customer is looked up per surviving bill; if the bill row is not
                            // found, the whole run stops with a message box and returns false.
                            selectCustomerID = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                            command4.CommandText = string.Format(selectCustomerID, this.Name);
                            command4.Parameters.AddWithValue("@BillID", strArray[k]);
                            connection2.Open();
                            SqlDataReader reader4 = command4.ExecuteReader();
                            if (reader4.HasRows)
                            {
                                reader4.Read();
                                // selectCustomerID is reused: it held the query text and now holds
                                // the customer ID passed to the next query.
                                selectCustomerID = reader4["CustomerID"].ToString();
                            }
                            else
                            {
                                MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return false;
                            }
                        }
                        catch (SqlException exception6)
                        {
                            this.SqlExceptionError(exception6);
                            return false;
                        }
                        finally
                        {
                            connection2.Close();
                        }
                        try
                        {
                            string text4 = "";
                            SqlCommand command5 = new SqlCommand();
                            command5.Connection = connection2;
                            command5.CommandType = CommandType.Text;
                            // Reads every active, unterminated agreement of that customer, not
                            // only the one linked to the bill, so any of them can stop the bill
                            // from being the last one.
                            text4 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                            command5.CommandText = string.Format(text4, this.Name);
                            command5.Parameters.AddWithValue("@CustomerID", selectCustomerID);
                            connection2.Open();
                            SqlDataReader reader5 = command5.ExecuteReader();
                            if (reader5.HasRows)
                            {
                                while (reader5.Read())
                                {
                                    now = Convert.ToDateTime(reader5["StartDate"].ToString());
                                    // The contract end is StartDate plus Length months: a
                                    // StartDate in month 1 with a Length of 12 gives month 13.
                                    DateTime time3 = now.AddMonths((int)Convert.ToInt16(reader5["Length"].ToString()));
                                    // A bill dated before the contract end, such as month 12
                                    // against month 13, is cleared. So is any bill whose customer
                                    // has an agreement with KeepBilling true. A bill dated in
                                    // month 13 or later survives unless another agreement clears
                                    // it.
                                    if ((Convert.ToDateTime(reader5["BillDate"].ToString()) < time3) || (Convert.ToBoolean(reader5["KeepBilling"].ToString()) == flag4))
                                    {
                                        strArray[k] = "";
                                    }
                                }
                            }
                        }
                        catch (SqlException exception7)
                        {
                            this.SqlExceptionError(exception7);
                            return false;
                        }
                        finally
                        {
                            connection2.Close();
                        }
                    }
                }
                // A single timestamp is shared by all updates of this run.
                time2 = DateTime.Now;
                for (int m = 0; m < strArray.Length; m++)
                {
                    if (!string.IsNullOrEmpty(strArray[m]))
                    {
                        try
                        {
                            SqlCommand command6 = new SqlCommand();
                            command6.Connection = connection2;
                            command6.CommandType = CommandType.Text;
                            // Each surviving BillID gets LastBill set even if it is already true;
                            // a duplicated BillID is simply updated again.
                            str = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                            command6.CommandText = string.Format(str, this.Name);
                            command6.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(time2));
                            // UserModified falls back to an empty string when the logged-in user
                            // has no name.
                            command6.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                            command6.Parameters.AddWithValue("@BillID", strArray[m]);
                            connection2.Open();
                            int num5 = command6.ExecuteNonQuery();
                        }
                        catch (SqlException exception4)
                        {
                            this.SqlExceptionError(exception4);
                            return false;
                        }
                        finally
                        {
                            connection2.Close();
                        }
                        // The log entry is written only after the update has run without a
                        // SqlException.
                        this.InsertLogEntry(SqlTransactionType.Update, "Bill", strArray[m]);
                    }
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return false;
            }
            finally
            {
                connection2.Close();
            }
            // Also reached when every candidate was cleared and no update ran.
            return true;
        }

        /// <summary>
        /// Follows the same return rules as OLD_UpdateLastBills: false when there are no candidates
        /// or on any SqlException, and true otherwise. Candidates come from the Bill table alone.
        /// The agreement checks match on the bill's CustomerID, so every agreement of the customer
        /// counts, not only the linked ones.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            string[] bills;
            SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                string updateQuery = "";
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;
                command.CommandType = CommandType.Text;
                // Counts bills that are active, unbilled, unterminated and not marked Collect.
                // There is no agreement join, so each bill is counted exactly once.
                updateQuery = $@"SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                command.CommandText = string.Format(updateQuery, this.Name);
                connection2.Open();
                SqlDataReader reader3 = command.ExecuteReader();
                int length = 0;
                if (reader3.HasRows)
                {
                    reader3.Read();
                    length = Convert.ToInt32(reader3["COUNT"].ToString());
                }
                reader3.Close();
                connection2.Close();
                if (length == 0)
                {
                    return false;
                }
                // Slots start empty so that any slot the fill loop does not reach is treated as
                // dropped.
                bills = new string[length];
                for (int i = 0; i < bills.Length; i++)
                {
                    bills[i] = "";
                }
                try
                {
                    SqlCommand command2 = new SqlCommand();
                    command2.Connection = connection2;
                    command2.CommandType = CommandType.Text;
                    // This must use the same filter as the count; the array was sized for exactly
                    // these rows.
                    updateQuery = $@"SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                    command2.CommandText = string.Format(updateQuery, this.Name);
                    connection2.Open();
                    SqlDataReader reader2 = command2.ExecuteReader();
                    length = 0;
                    if (reader2.HasRows)
                    {
                        while (reader2.Read())
                        {
                            // length is reused as the write index into bills.
                            bills[length] = reader2["BillID"].ToString();
                            length++;
                        }
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return false;
                }
                finally
                {
                    connection2.Close();
                }

                for (int i = 0; i < bills.Length; i++)
                {
                    try
                    {
                        SqlCommand command3 = new SqlCommand();
                        command3.Connection = connection2;
                        command3.CommandType = CommandType.Text;
                        // If the bill's customer still has any active, non-canceled, unterminated
                        // agreement, the bill is not a last bill whether or not that agreement
                        // renews, so its slot is blanked.
                        updateQuery = @"SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                        command3.CommandText = string.Format(updateQuery, this.Name);
                        command3.Parameters.AddWithValue("@BillID", bills[i]);
                        connection2.Open();
                        SqlDataReader reader = command3.ExecuteReader();
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Any returned row blanks the slot; later rows change nothing.
                                bills[i] = "";
                            }
                        }
                    }
                    catch (SqlException exception5)
                    {
                        this.SqlExceptionError(exception5);
                        return false;
                    }
                    finally
                    {
                        connection2.Close();
                    }
                }

                // These are scratch values for the loop: modifiedDate first holds each StartDate
                // and is reset to the current time before the updates.
                DateTime modifiedDate = DateTime.Now;
                DateTime contractEnd = DateTime.Now;
                DateTime cancelDate = DateTime.Now;

                for (int i = 0; i < bills.Length; i++)
                {
                    if (!string.IsNullOrEmpty(bills[i]))
                    {
                        try
                        {
                            SqlCommand command4 = new SqlCommand();
                            command4.Connection = connection2;
                            command4.CommandType = CommandType.Text;
                            // Only customers with no live, non-canceled agreement reach this
                            // point, so the rows returned are their canceled agreements with the
                            // cancellation data. A bill whose customer returns no row keeps its
                            // slot and is flagged.
                            updateQuery = @"SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                            command4.CommandText = string.Format(updateQuery, this.Name);
                            command4.Parameters.AddWithValue("@BillID", bills[i]);
                            connection2.Open();
                            SqlDataReader reader2 = command4.ExecuteReader();
                            if (reader2.HasRows)
                            {
                                // The loop stops at the first agreement that clears the slot. A
                                // bill therefore survives only if its BillDate is on or after both
                                // the term end and the notice end for every agreement read.
                                while (reader2.Read() && bills[i] != "")
                                {
                                    modifiedDate = Convert.ToDateTime(reader2["StartDate"].ToString());
                                    // The term end is StartDate plus Length months: a start in
                                    // month 1 with a Length of 12 ends in month 13.
                                    contractEnd = modifiedDate.AddMonths(Convert.ToInt16(reader2["Length"].ToString()));
                                    cancelDate = Convert.ToDateTime(reader2["CancelDate"].ToString());
                                    // cancelAdd is the end of the notice period, CancelDate plus
                                    // CancelTime months. A null CancelDate turns into an empty
                                    // string whose conversion throws a FormatException, which the
                                    // SqlException handlers here do not catch.
                                    DateTime cancelAdd = cancelDate.AddMonths(Convert.ToInt16(reader2["CancelTime"].ToString()));

                                    // A bill dated before the term end is cleared: a start in
                                    // month 1 with a Length of 12 against a BillDate in month 12
                                    // means month 12 is before month 13.
                                    if (Convert.ToDateTime(reader2["BillDate"].ToString()) < contractEnd)
                                    {
                                        bills[i] = "";
                                    }

                                    // The term has ended, but the notice runs past the bill
                                    // date. For example, a CancelDate at month 10 plus a CancelTime
                                    // of 3 gives month 13. Month 13 is after a bill at month 12,
                                    // so billing continues and the bill is not the last one.
                                    if(Convert.ToDateTime(reader2["BillDate"].ToString()) >= contractEnd && cancelAdd > Convert.ToDateTime(reader2["BillDate"].ToString()))
                                    {
                                        bills[i] = "";
                                    }
                                }
                            }
                        }
                        catch (SqlException exception6)
                        {
                            this.SqlExceptionError(exception6);
                            return false;
                        }
                        finally
                        {
                            connection2.Close();
                        }
                    }
                }

                // All updates in this run share this timestamp.
                modifiedDate = DateTime.Now;
                for (int i = 0; i < bills.Length; i++)
                {
                    if (!string.IsNullOrEmpty(bills[i]))
                    {
                        try
                        {
                            SqlCommand command5 = new SqlCommand();
                            command5.Connection = connection2;
                            command5.CommandType = CommandType.Text;
                            // The LastBill = 'False' condition leaves bills that are already
                            // flagged unchanged, so num5 may be zero.
                            updateQuery = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                            command5.CommandText = string.Format(updateQuery, Name);
                            command5.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(modifiedDate));
                            command5.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            command5.Parameters.AddWithValue("@BillID", bills[i]);
                            connection2.Open();
                            int num5 = command5.ExecuteNonQuery();
                        }
                        catch (SqlException exception4)
                        {
                            this.SqlExceptionError(exception4);
                            return false;
                        }
                        finally
                        {
                            connection2.Close();
                        }

                        // The log entry is written for each surviving BillID once its update has
                        // run, whatever row count num5 holds.
                        this.InsertLogEntry(SqlTransactionType.Update, "Bill", bills[i]);
                    }
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return false;
            }
            finally
            {
                connection2.Close();
            }

            // Also reached when every candidate was cleared and no update ran.
            return true;
        }

        /// <summary>
        /// Returns one element of the array from GetBillAmountArray. The same type value is both
        /// the argument and the index, so it must fall within that array's bounds or an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return this.GetBillAmountArray(billID, type)[type];
        }
    }
}

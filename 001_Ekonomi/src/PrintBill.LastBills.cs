/*
 * Flags unbilled bills as their customer's last bill by setting Bill.LastBill, in two variants.
 * Each variant counts the candidate bills and loads their IDs into a string array of that size.
 * Later passes then rule bills out by blanking their slot with an empty string. The remaining IDs
 * are updated and logged one at a time. Both variants share a single connection object from
 * ConnectToDatabase, opening it before each command and closing it in a finally block. The older
 * variant finds candidates through AgreementPost links. The newer one uses the bill's own flags
 * and matches agreements by the bill's CustomerID. GetBillAmount reads one entry from the result
 * of GetBillAmountArray.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class PrintBill : Form
    {
        /// <summary>
        /// Returns false when the candidate count is zero, when a candidate's Bill row yields no
        /// CustomerID, or when any query raises SqlException after it is passed to
        /// SqlExceptionError. Otherwise it returns true once every surviving candidate has been
        /// flagged. Because flags are only written in the last loop, an early false leaves no bill
        /// flagged by this call. The MarshalAs U1 attribute only changes how the bool is marshaled
        /// as one byte across interop.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OLD_UpdateLastBills()
        {
            // One connection serves every command in the method. Each try block opens it and its
            // finally closes it, so the next Open works even after an exception.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            int num = 0;
            try
            {
                SqlCommand command5 = new SqlCommand();
                command5.Connection = connection;
                command5.CommandType = CommandType.Text;
                string str8 = "";
                // Candidates are active, unbilled bills linked through AgreementPost to an active,
                // non-terminated agreement that is canceled or not renewing and has KeepBilling
                // false. Because of the join, a bill with several matching AgreementPost rows is
                // counted once per row.
                str8 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                command5.CommandText = string.Format(str8, this.Name);
                connection.Open();
                SqlDataReader reader2 = command5.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    // An aggregate COUNT returns one row even when nothing matches, giving 0 here.
                    num = Convert.ToInt32(reader2["COUNT"].ToString());
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // With no candidates the method returns before building the array, so the passes below
            // never see a zero-length array.
            if (num == 0)
            {
                return false;
            }
            // Every slot starts as the empty string, which later passes read as "not a candidate".
            // Any slot the ID query leaves unfilled stays empty and is skipped by the
            // IsNullOrEmpty checks.
            string[] strArray = new string[num];
            int index = 0;
            if (0 < strArray.Length)
            {
                do
                {
                    strArray[index] = "";
                    index++;
                }
                while (index < strArray.Length);
            }
            try
            {
                SqlCommand command4 = new SqlCommand();
                command4.Connection = connection;
                command4.CommandType = CommandType.Text;
                string str7 = "";
                // Uses the same WHERE clause as the count, so the rows read match the array length
                // and a bill joined twice fills two slots.
                str7 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                command4.CommandText = string.Format(str7, this.Name);
                connection.Open();
                SqlDataReader reader = command4.ExecuteReader();
                // num is reused here as the write index into strArray, restarting at 0.
                num = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        strArray[num] = reader["BillID"].ToString();
                        num++;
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
                connection.Close();
            }
            int num2 = 0;
            // First filter pass. Every slot is queried, including empty ones, whose empty ID is
            // sent as the @BillID value.
            while (num2 < strArray.Length)
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string str5 = "";
                    // A bill is dropped when any agreement linked to it through AgreementPost is
                    // still running: active, renewing, not canceled and not terminated. Each row read clears
                    // the same slot, so one row is enough.
                    str5 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    command.CommandText = string.Format(str5, this.Name);
                    command.Parameters.AddWithValue("@BillID", strArray[num2]);
                    connection.Open();
                    SqlDataReader reader4 = command.ExecuteReader();
                    if (reader4.HasRows)
                    {
                        while (reader4.Read())
                        {
                            strArray[num2] = "";
                        }
                    }
                }
                catch (SqlException exception3)
                {
                    this.SqlExceptionError(exception3);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
                num2++;
            }
            // time and time2 are reassigned from each agreement row before they are compared, so
            // their initial values are never used.
            DateTime time = DateTime.Now;
            DateTime time2 = DateTime.Now;
            string str4 = "";
            // Second filter pass, only for bills still present. It finds the bill's customer and
            // then checks all of that customer's active, non-terminated agreements, not only those
            // linked to this bill.
            for (int i = 0; i < strArray.Length; i++)
            {
                if (!string.IsNullOrEmpty(strArray[i]))
                {
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        string str3 = "";
                        str3 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        command2.CommandText = string.Format(str3, this.Name);
                        command2.Parameters.AddWithValue("@BillID", strArray[i]);
                        connection.Open();
                        SqlDataReader reader5 = command2.ExecuteReader();
                        if (!reader5.HasRows)
                        {
                            // Nothing has been written yet, so stopping here leaves the database
                            // unchanged for every bill in the array.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                        reader5.Read();
                        // Only the first row's CustomerID is read.
                        str4 = reader5["CustomerID"].ToString();
                    }
                    catch (SqlException exception4)
                    {
                        this.SqlExceptionError(exception4);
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
                        string str2 = "";
                        str2 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        command6.CommandText = string.Format(str2, this.Name);
                        command6.Parameters.AddWithValue("@CustomerID", str4);
                        connection.Open();
                        SqlDataReader reader3 = command6.ExecuteReader();
                        if (reader3.HasRows)
                        {
                            while (reader3.Read())
                            {
                                // The agreement end is StartDate plus Length months. With Length
                                // 12, a BillDate eleven months after start is before the end and
                                // clears the slot, while one twelve months after start does not. A
                                // row with KeepBilling true clears the slot regardless of dates,
                                // and any one agreement of the customer is enough.
                                time2 = Convert.ToDateTime(reader3["StartDate"].ToString());
                                time = time2.AddMonths(Convert.ToInt16(reader3["Length"].ToString()));
                                if ((Convert.ToDateTime(reader3["BillDate"].ToString()) < time) || (Convert.ToBoolean(reader3["KeepBilling"].ToString()) == true))
                                {
                                    strArray[i] = "";
                                }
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
                        connection.Close();
                    }
                }
            }
            // One timestamp is taken before the update loop, so every bill flagged in this call
            // gets the same DateModified.
            DateTime time3 = DateTime.Now;
            for (int j = 0; j < strArray.Length; j++)
            {
                if (!string.IsNullOrEmpty(strArray[j]))
                {
                    try
                    {
                        SqlCommand command3 = new SqlCommand();
                        command3.Connection = connection;
                        command3.CommandType = CommandType.Text;
                        string str6 = "";
                        // No LastBill condition is applied, so a bill that is already flagged is
                        // written again and its DateModified and UserModified are replaced.
                        str6 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        command3.CommandText = string.Format(str6, this.Name);
                        command3.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(time3));
                        command3.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        command3.Parameters.AddWithValue("@BillID", strArray[j]);
                        connection.Open();
                        command3.ExecuteNonQuery();
                    }
                    catch (SqlException exception6)
                    {
                        this.SqlExceptionError(exception6);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // The log entry is written after the update's connection has closed. A BillID
                    // held in two slots is updated and logged twice.
                    this.InsertLogEntry(SqlTransactionType.Update, "Bill", strArray[j]);
                }
            }
            return true;
        }

        /// <summary>
        /// Follows the same count, load, filter and update sequence as the older method, with the
        /// same zero-count and SqlException returns. It matches agreements through the bill's
        /// CustomerID rather than AgreementPost, and it has no missing-customer check, so its only
        /// false results come from those two cases.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool NewUpdateLastBills()
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            int length = 0;
            try
            {
                SqlCommand command5 = new SqlCommand();
                command5.Connection = connection;
                command5.CommandType = CommandType.Text;
                string str9 = "";
                // Candidates are active bills that are not billed, not terminated and not marked
                // Collect. Without a join, each bill is counted once.
                str9 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                command5.CommandText = string.Format(str9, this.Name);
                connection.Open();
                SqlDataReader reader2 = command5.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    length = Convert.ToInt32(reader2["COUNT"].ToString());
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            if (length == 0)
            {
                return false;
            }
            string[] strArray = new string[length];
            int index = 0;
            if (0 < strArray.Length)
            {
                do
                {
                    strArray[index] = "";
                    index++;
                }
                while (index < strArray.Length);
            }
            try
            {
                SqlCommand command4 = new SqlCommand();
                command4.Connection = connection;
                command4.CommandType = CommandType.Text;
                string str8 = "";
                // Same filter as the count, so the rows read fill the array slot for slot.
                str8 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                command4.CommandText = string.Format(str8, this.Name);
                connection.Open();
                SqlDataReader reader = command4.ExecuteReader();
                length = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        strArray[length] = reader["BillID"].ToString();
                        length++;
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
                connection.Close();
            }
            // First filter pass. A bill is dropped when its customer has any active, non-canceled,
            // non-terminated agreement, whatever that agreement's Renew value.
            for (int i = 0; i < strArray.Length; i++)
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string str6 = "";
                    str6 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    command.CommandText = string.Format(str6, this.Name);
                    command.Parameters.AddWithValue("@BillID", strArray[i]);
                    connection.Open();
                    SqlDataReader reader4 = command.ExecuteReader();
                    if (reader4.HasRows)
                    {
                        while (reader4.Read())
                        {
                            strArray[i] = "";
                        }
                    }
                }
                catch (SqlException exception3)
                {
                    this.SqlExceptionError(exception3);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }
            // time, time7 and time2 are overwritten from each row before they are compared.
            DateTime time = DateTime.Now;
            DateTime time7 = DateTime.Now;
            DateTime time2 = DateTime.Now;
            for (int j = 0; j < strArray.Length; j++)
            {
                if (!string.IsNullOrEmpty(strArray[j]))
                {
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        string str5 = "";
                        // The previous pass already cleared bills whose customer has an active,
                        // non-canceled, non-terminated agreement. The rows returned here for
                        // surviving bills are therefore agreements whose Canceled value is not
                        // 'False', which is why their cancel fields are read.
                        str5 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        command2.CommandText = string.Format(str5, this.Name);
                        command2.Parameters.AddWithValue("@BillID", strArray[j]);
                        connection.Open();
                        SqlDataReader reader3 = command2.ExecuteReader();
                        if (reader3.HasRows)
                        {
                            // Reading stops once the slot has been cleared, so a single excluding
                            // agreement is enough and later rows are not parsed.
                            while (reader3.Read() && (strArray[j] != ""))
                            {
                                time7 = Convert.ToDateTime(reader3["StartDate"].ToString());
                                // The agreement end is StartDate plus Length months, and the
                                // cancellation end is CancelDate plus CancelTime months.
                                time = time7.AddMonths(Convert.ToInt16(reader3["Length"].ToString()));
                                DateTime time3 = Convert.ToDateTime(reader3["CancelDate"].ToString());
                                time2 = time3.AddMonths(Convert.ToInt16(reader3["CancelTime"].ToString()));
                                // A bill dated before the agreement end is dropped. For example,
                                // with Length 12 a bill in month ten after start is cleared.
                                if (Convert.ToDateTime(reader3["BillDate"].ToString()) < time)
                                {
                                    strArray[j] = "";
                                }
                                // When the bill falls at or after the agreement end but the notice
                                // period runs past its bill date, the bill is still excluded. For
                                // example, Length 12 with a CancelDate eleven months after start
                                // and CancelTime 3 gives a cancellation end at month 14. Month 14
                                // is later than a bill in month 12, so the bill is not flagged.
                                if ((Convert.ToDateTime(reader3["BillDate"].ToString()) >= time) && (time2 > Convert.ToDateTime(reader3["BillDate"].ToString())))
                                {
                                    strArray[j] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException exception4)
                    {
                        this.SqlExceptionError(exception4);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            // A single timestamp is shared by all updates in this call.
            DateTime time4 = DateTime.Now;
            for (int k = 0; k < strArray.Length; k++)
            {
                if (!string.IsNullOrEmpty(strArray[k]))
                {
                    try
                    {
                        SqlCommand command6 = new SqlCommand();
                        command6.Connection = connection;
                        command6.CommandType = CommandType.Text;
                        string str7 = "";
                        // The LastBill = 'False' condition leaves bills that are already flagged
                        // untouched, so a repeat run does not change their DateModified or
                        // UserModified.
                        str7 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        command6.CommandText = string.Format(str7, this.Name);
                        command6.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(time4));
                        command6.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        command6.Parameters.AddWithValue("@BillID", strArray[k]);
                        connection.Open();
                        command6.ExecuteNonQuery();
                    }
                    catch (SqlException exception5)
                    {
                        this.SqlExceptionError(exception5);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // The log entry is written for every surviving ID, including one whose UPDATE
                    // matched no row because its LastBill was already 'True'.
                    this.InsertLogEntry(SqlTransactionType.Update, "Bill", strArray[k]);
                }
            }
            return true;
        }

        private double GetBillAmount(string billID, short type)
        {
            // Builds the amount collection for the bill through GetBillAmountArray and returns the
            // entry at index type. The same type value is both passed to the builder and used to
            // pick the entry.
            return this.GetBillAmountArray(billID, type)[type];
        }
    }
}

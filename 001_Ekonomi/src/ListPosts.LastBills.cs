/*
 * Marks unbilled bills as the customer's last bill. It does this by narrowing a list of bill IDs
 * through a series of queries, then updating whatever is left. Each stage blanks the array entries
 * it rules out, and later stages skip blank entries. All stages share one connection, which each
 * query opens and closes again in its finally block. Any SqlException, or an empty candidate set,
 * makes a method return false at once. GetBillAmount picks one element of the amount array
 * returned by GetBillAmountArray.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{

    public partial class ListPosts : Form
    {
        /// <summary>
        /// Runs in four stages. It loads candidate bills tied through AgreementPost to cancelled or
        /// non-renewing agreements, and drops bills whose post still links to a renewing agreement.
        /// It then drops bills whose customer has any agreement still inside its term or set to
        /// KeepBilling. Each remaining bill is flagged and logged one at a time, so a failure
        /// partway through leaves the earlier updates in place.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // Compared against the parsed KeepBilling column; a true value keeps the bill out of
            // the update.
            bool YES = true;
            // This one connection is reused by every query below; each try opens it and each
            // finally closes it, so every Open must come before the next stage's Open.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);


            SqlCommand updateCommand;
            SqlCommand agreementCommand;
            SqlCommand billCommand;
            SqlCommand countCommand;
            DateTime now;
            string text;
            // Stays 0 if the count query returns no row, which leads to the early false return.
            int count = 0;
            string[] ary;
            int j = 0;
            try
            {
                countCommand = new SqlCommand();
                countCommand.Connection = connection;
                countCommand.CommandType = System.Data.CommandType.Text;
                text = "";
                // Counts join rows, not distinct bills, so a bill reached through two qualifying
                // agreement posts is counted twice. The ID query below produces the same
                // duplicates, and the array holds both copies.
                text = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The query text contains no {0} placeholder, so formatting with the form name
                // leaves it unchanged; the same holds for every query in this file.
                countCommand.CommandText = string.Format(text, this.Name);
                connection.Open();
                SqlDataReader reader = countCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    count = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                bool result = false;
                return result;
            }
            finally
            {
                connection.Close();
            }
            // No candidates gives false, the same result an SQL error gives, so callers cannot
            // tell the two apart.
            if (count == 0)
            {
                return false;
            }
            // The array length comes from the count, and a blank string means "excluded". Every
            // later loop tests IsNullOrEmpty, so blanking an entry is the only way a stage removes
            // a bill.
            ary = new string[count];
            for (int i = 0; i < ary.Length; i++)
            {
                ary[i] = "";
            }
            try
            {
                billCommand = new SqlCommand();
                billCommand.Connection = connection;
                billCommand.CommandType = System.Data.CommandType.Text;
                text = "";
                text = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                billCommand.CommandText = string.Format(text, this.Name);
                connection.Open();
                SqlDataReader reader = billCommand.ExecuteReader();
                // j is the next free slot; it advances once per row, so the rows must line up with
                // the earlier count for the array to be filled exactly.
                j = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        ary[j] = reader["BillID"].ToString();
                        j++;
                    }
                }
            }
            catch (SqlException ex2)
            {
                this.SqlExceptionError(ex2);
                bool result = false;
                return result;
            }
            finally
            {
                connection.Close();
            }
            // Drops any bill whose agreement post links to an agreement that is still active,
            // renewing, uncancelled and not terminated. One such row is enough.
            for (int l = 0; l < ary.Length; l++)
            {
                try
                {
                    agreementCommand = new SqlCommand();
                    agreementCommand.Connection = connection;
                    agreementCommand.CommandType = System.Data.CommandType.Text;
                    text = "";
                    text = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    agreementCommand.CommandText = string.Format(text, this.Name);
                    // One row is enough to blank the entry. A bill with no such row keeps its ID
                    // and moves on to the customer check.
                    agreementCommand.Parameters.AddWithValue("@BillID", ary[l]);
                    connection.Open();
                    SqlDataReader reader = agreementCommand.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            reader["OrderAgreementID"].ToString();
                            ary[l] = "";
                        }
                    }
                }
                catch (SqlException ex3)
                {
                    this.SqlExceptionError(ex3);
                    bool result = false;
                    return result;
                }
                finally
                {
                    connection.Close();
                }
            }
            now = DateTime.Now;
            // Overwritten for each remaining bill before it is used, so no value carries over from
            // one bill to the next.
            string customerID = "";
            for (int m = 0; m < ary.Length; m++)
            {
                if (!string.IsNullOrEmpty(ary[m]))
                {
                    try
                    {
                        billCommand = new SqlCommand();
                        billCommand.Connection = connection;
                        billCommand.CommandType = System.Data.CommandType.Text;
                        text = "";
                        // The customer is looked up separately because the next query selects
                        // agreements by customer, not by bill.
                        text = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        billCommand.CommandText = string.Format(text, this.Name);
                        billCommand.Parameters.AddWithValue("@BillID", ary[m]);
                        connection.Open();
                        SqlDataReader reader = billCommand.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            customerID = reader["CustomerID"].ToString();
                        }
                        else
                        {
                            // The update loop has not run yet when this fires, so aborting here
                            // leaves no bill flagged.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            bool result = false;
                            return result;
                        }
                    }
                    catch (SqlException ex4)
                    {
                        this.SqlExceptionError(ex4);
                        bool result = false;
                        return result;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    try
                    {
                        agreementCommand = new SqlCommand();
                        agreementCommand.Connection = connection;
                        agreementCommand.CommandType = System.Data.CommandType.Text;
                        text = "";
                        // Reads every active, non-terminated agreement of the customer, not only
                        // the one linked to the bill. One row that qualifies keeps the bill out.
                        text = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        agreementCommand.CommandText = string.Format(text, this.Name);
                        agreementCommand.Parameters.AddWithValue("@CustomerID", customerID);
                        connection.Open();
                        SqlDataReader reader = agreementCommand.ExecuteReader();
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // now is reused as scratch storage for each agreement's start
                                // date. StartDate plus Length months gives the end of the term.
                                now = Convert.ToDateTime(reader["StartDate"].ToString());
                                // For example, with Length 12, a BillDate 11 months after
                                // StartDate falls before endDate and blanks the entry, while a
                                // BillDate 12 or more months after it does not. A non-numeric or
                                // out-of-range Length throws a format or overflow exception, which
                                // the SqlException handler does not catch.
                                DateTime endDate = now.AddMonths((int)Convert.ToInt16(reader["Length"].ToString()));
                                // Either condition is enough: a BillDate still within the term, or
                                // KeepBilling set to true.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) < endDate || Convert.ToBoolean(reader["KeepBilling"].ToString()) == YES)
                                {
                                    ary[m] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex5)
                    {
                        this.SqlExceptionError(ex5);
                        bool result = false;
                        return result;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            // One timestamp is shared by every update in this run, so all bills flagged together
            // carry the same DateModified.
            DateTime modifiedDate = DateTime.Now;
            for (int n = 0; n < ary.Length; n++)
            {
                if (!string.IsNullOrEmpty(ary[n]))
                {
                    try
                    {
                        updateCommand = new SqlCommand();
                        updateCommand.Connection = connection;
                        updateCommand.CommandType = System.Data.CommandType.Text;
                        text = "";
                        // This version has no LastBill guard, so a bill already flagged is written
                        // again with a new DateModified and user.
                        text = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        updateCommand.CommandText = string.Format(text, this.Name);
                        updateCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(modifiedDate));
                        // A null user name is stored as an empty string rather than passed as a
                        // null parameter.
                        updateCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        updateCommand.Parameters.AddWithValue("@BillID", ary[n]);
                        connection.Open();
                        updateCommand.ExecuteNonQuery();
                    }
                    catch (SqlException ex6)
                    {
                        this.SqlExceptionError(ex6);
                        bool result = false;
                        return result;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // The log entry is written only after the update has run without an
                    // SqlException, since a failure returns first; it sits outside the try, so a
                    // logging error is not handled here.
                    this.InsertLogEntry(ListPosts.SqlTransactionType.Update, "Bill", ary[n]);
                }
            }
            // True means the whole pass finished, even when every candidate was excluded and
            // nothing was updated.
            return true;
        }
        /// <summary>
        /// Candidates are active, unbilled, non-terminated bills that are not marked Collect.
        /// Agreements are matched by CustomerID instead of through AgreementPost. A bill is dropped
        /// while its customer has any active, uncancelled agreement, or while a cancelled agreement
        /// is still inside its term or notice period. Bills that survive both checks are flagged
        /// once and logged.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);

            SqlCommand updateCommand;
            SqlCommand agreementCommand;
            SqlCommand billCommand;
            SqlCommand countCommand;
            string text;
            int count = 0;
            string[] ary;
            int j = 0;
            try
            {
                countCommand = new SqlCommand();
                countCommand.Connection = connection;
                countCommand.CommandType = System.Data.CommandType.Text;
                text = "";
                // Counts the bills themselves, with no join, so each bill is counted once; the
                // array below therefore holds each ID a single time.
                text = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                countCommand.CommandText = string.Format(text, this.Name);
                connection.Open();
                SqlDataReader reader = countCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    count = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                bool result = false;
                return result;
            }
            finally
            {
                connection.Close();
            }
            // Returns false both when there is nothing to do and on SQL failure, as in the method
            // above.
            if (count == 0)
            {
                return false;
            }
            ary = new string[count];
            for (int i = 0; i < ary.Length; i++)
            {
                ary[i] = "";
            }
            try
            {
                billCommand = new SqlCommand();
                billCommand.Connection = connection;
                billCommand.CommandType = System.Data.CommandType.Text;
                text = "";
                text = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                billCommand.CommandText = string.Format(text, this.Name);
                connection.Open();
                SqlDataReader reader = billCommand.ExecuteReader();
                j = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Fills the array in reader order; j advances once per row.
                        ary[j] = reader["BillID"].ToString();
                        j++;
                    }
                }
            }
            catch (SqlException ex2)
            {
                this.SqlExceptionError(ex2);
                bool result = false;
                return result;
            }
            finally
            {
                connection.Close();
            }
            for (int l = 0; l < ary.Length; l++)
            {
                try
                {
                    agreementCommand = new SqlCommand();
                    agreementCommand.Connection = connection;
                    agreementCommand.CommandType = System.Data.CommandType.Text;
                    text = "";
                    // One active, uncancelled, non-terminated agreement for the bill's customer is
                    // enough to blank the entry, whatever its dates.
                    text = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    agreementCommand.CommandText = string.Format(text, this.Name);
                    agreementCommand.Parameters.AddWithValue("@BillID", ary[l]);
                    connection.Open();
                    SqlDataReader reader = agreementCommand.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            reader["OrderAgreementID"].ToString();
                            ary[l] = "";
                        }
                    }
                }
                catch (SqlException ex3)
                {
                    this.SqlExceptionError(ex3);
                    bool result = false;
                    return result;
                }
                finally
                {
                    connection.Close();
                }
            }
            // Used only as scratch storage for each agreement's start date in the next loop.
            DateTime now = DateTime.Now;
            for (int m = 0; m < ary.Length; m++)
            {
                if (!string.IsNullOrEmpty(ary[m]))
                {
                    try
                    {
                        billCommand = new SqlCommand();
                        billCommand.Connection = connection;
                        billCommand.CommandType = System.Data.CommandType.Text;
                        text = "";
                        // The bills reaching this query have no active, non-terminated agreement
                        // with Canceled = 'False', so every row returned belongs to an agreement
                        // whose Canceled is not 'False'.
                        text = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        billCommand.CommandText = string.Format(text, this.Name);
                        billCommand.Parameters.AddWithValue("@BillID", ary[m]);
                        connection.Open();
                        SqlDataReader reader = billCommand.ExecuteReader();
                        // A bill whose customer has no active, non-terminated agreement gets no
                        // rows here and keeps its ID, so it is flagged below.
                        if (reader.HasRows)
                        {
                            // Reading stops as soon as one agreement has blanked the entry, so the
                            // remaining rows for that bill are not parsed.
                            while (reader.Read() && ary[m] != "")
                            {
                                now = Convert.ToDateTime(reader["StartDate"].ToString());
                                // Term end is StartDate plus Length months. For example, a
                                // 12-month agreement ends 12 months after StartDate.
                                DateTime endDate = now.AddMonths((int)Convert.ToInt16(reader["Length"].ToString()));
                                // Both cancel columns are parsed on every row, even when the term
                                // check alone decides. An empty or non-date CancelDate throws a
                                // format exception that the SqlException handler does not catch.
                                DateTime cancelDate = Convert.ToDateTime(reader["CancelDate"].ToString());
                                // End of the notice period, which is CancelDate plus CancelTime
                                // months. For example, with CancelTime 3, a BillDate 2 months
                                // after CancelDate still falls inside it.
                                DateTime cancelEndDate = cancelDate.AddMonths((int)Convert.ToInt16(reader["CancelTime"].ToString()));
                                // Still inside the agreement term, so this bill is not the last
                                // one.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) < endDate)
                                {
                                    ary[m] = "";
                                }
                                // The agreement has ended, but the notice period runs past the bill
                                // date, so billing continues.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) >= endDate && cancelEndDate > Convert.ToDateTime(reader["BillDate"].ToString()))
                                {
                                    ary[m] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex4)
                    {
                        this.SqlExceptionError(ex4);
                        bool result = false;
                        return result;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            DateTime modifiedDate = DateTime.Now;
            for (int n = 0; n < ary.Length; n++)
            {
                if (!string.IsNullOrEmpty(ary[n]))
                {
                    try
                    {
                        updateCommand = new SqlCommand();
                        updateCommand.Connection = connection;
                        updateCommand.CommandType = System.Data.CommandType.Text;
                        text = "";
                        // The LastBill = 'False' condition stops an already flagged bill from
                        // being stamped again. ExecuteNonQuery's row count is ignored, though, so
                        // the log entry below is written either way.
                        text = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        updateCommand.CommandText = string.Format(text, this.Name);
                        updateCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(modifiedDate));
                        updateCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        updateCommand.Parameters.AddWithValue("@BillID", ary[n]);
                        connection.Open();
                        updateCommand.ExecuteNonQuery();
                    }
                    catch (SqlException ex5)
                    {
                        this.SqlExceptionError(ex5);
                        bool result = false;
                        return result;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // Logs each bill ID that reached the update. It runs outside the try, after
                    // the connection has been closed.
                    this.InsertLogEntry(ListPosts.SqlTransactionType.Update, "Bill", ary[n]);
                }
            }
            return true;
        }

        /// <summary>
        /// The type value is used both as an argument and as the array index, so it must lie within
        /// the bounds of the returned array. A negative or too-large value throws an index
        /// exception.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return this.GetBillAmountArray(billID, type)[(int)type];
        }


    }
}
